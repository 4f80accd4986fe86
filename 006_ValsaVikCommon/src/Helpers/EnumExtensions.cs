/*
 * Turns an enum value into display text: the Description attribute on its member when there is
 * one, otherwise the name from ToString.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace ValsaVik.Common.Helpers
{
    public static class EnumExtensions
    {
        public static string GetDescription<T>(this T enumValue)
        where T : struct, IConvertible
        {
            // Returns null for a struct that is not an enum, such as int, which the constraint
            // still allows. For flag combinations or undefined values GetField finds no field, so
            // the ToString text, such as "Read, Write" or "5", is returned.
            if (!typeof(T).IsEnum)
                return null;

            var description = enumValue.ToString();
            var fieldInfo = enumValue.GetType().GetField(enumValue.ToString());
            
            if (fieldInfo != null)
            {
                var attrs = fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), true);
                if (attrs != null && attrs.Length > 0)
                {
                    description = ((DescriptionAttribute)attrs[0]).Description;
                }
            }

            return description;
        }
    }
}
