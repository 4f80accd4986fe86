using System;
using System.Linq;

namespace ValsaVik.Shared.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Obtient un attributs sur un enum.
        /// </summary>
        /// <typeparam name="TAttribute">Type d'attributs.</typeparam>
        /// <param name="value">Valeur de l'enum.</param>
        /// <returns>Attributs souhaité.</returns>
        public static TAttribute GetAttribute<TAttribute>(this Enum value)
            where TAttribute : Attribute
        {
            var type = value.GetType();
            // A value that is not a single named member gives a null name, and GetField then
            // throws.
            var name = Enum.GetName(type, value);
            return type.GetField(name) // I prefer to get attributes this way
                .GetCustomAttributes(false)
                .OfType<TAttribute>()
                .SingleOrDefault();
        }
    }
}
