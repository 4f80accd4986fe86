using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Base of ConfigManager's managers: every public read/write property is kept in the registry
    /// as a value named Prefix + property name. Strings, booleans, numbers and enums are stored as
    /// they are; lists and other objects as JSON. Properties named in Secrets are stored
    /// encrypted.
    /// </summary>
    public abstract class RegistrySettings
    {
        protected RegistrySettings()
        {
            LoadFromRegistry();
        }

        protected abstract string Prefix { get; }

        protected virtual string[] Secrets
        {
            get { return new string[0]; }
        }

        public void LoadFromRegistry()
        {
            foreach (var property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite))
                Load(property, this, Prefix + property.Name, Secrets.Contains(property.Name));
        }

        public void SaveToRegistry()
        {
            foreach (var property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite))
                Save(property, this, Prefix + property.Name, Secrets.Contains(property.Name));
        }

        /// <summary>
        /// Reads one value into the property; a missing or unreadable value leaves the property
        /// as it is.
        /// </summary>
        internal static void Load(PropertyInfo property, object target, string name, bool secret)
        {
            string text = RegistryHelper.GetFromRegistry(name, null, secret);
            if (text == null)
                return;

            try
            {
                property.SetValue(target, FromText(text, property.PropertyType), null);
            }
            catch
            {
                // A value of the wrong form keeps the default.
            }
        }

        internal static void Save(PropertyInfo property, object target, string name, bool secret)
        {
            object value = property.GetValue(target, null);
            RegistryHelper.SaveToRegistry(name, ToText(value), secret);
        }

        internal static string ToText(object value)
        {
            if (value == null)
                return string.Empty;
            if (value is string || value is bool || value is Enum)
                return value.ToString();
            if (value is DateTime)
                return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
            if (value is IConvertible)
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            return JsonConvert.SerializeObject(value);
        }

        internal static object FromText(string text, Type type)
        {
            if (type == typeof(string))
                return text;
            if (type.IsEnum)
                return Enum.Parse(type, text, true);
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (typeof(IConvertible).IsAssignableFrom(type))
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            return JsonConvert.DeserializeObject(text, type);
        }
    }
}
