using System;
using System.Text;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.IO;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Reads and writes values under HKEY_CURRENT_USER, in one key per AppModes: the current
    /// ConfigManager.AppMode picks the key unless a mode is given. Every failure is swallowed, and
    /// a read falls back to its default. Mono keeps the same tree under ~/.mono/registry.
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// The parent of the per-mode keys.
        /// </summary>
        internal static string RootKey = "Software\\ValsaVik";

        private static string RegKey
        {
            get
            {
                return GetRegKey(ConfigManager.AppMode);
            }
        }

        private static string GetRegKey(AppModes mode)
        {
            return RootKey + (mode == AppModes.EventCloudServer ? "\\Event Cloud Server" : "\\Device Server");
        }

        private static string GetKeyPath(string regKey, string key)
        {
            return string.Format("{0}{1}{2}", regKey, (string.IsNullOrEmpty(key) ? "" : @"\"), key);
        }

        public static void SaveToRegistry(string name, object value)
        {
            SaveToRegistry(name, value, false);
        }

        public static void SaveToRegistry(string name, object value, bool encrypt = false)
        {
            SaveToRegistryInternal(RegKey, string.Empty, name, value, encrypt);
        }

        /// <summary>
        /// Saves into the key of the given mode, whatever the current mode is.
        /// </summary>
        public static void SaveToRegistry(string name, object value, bool encrypt, AppModes mode)
        {
            SaveToRegistryInternal(GetRegKey(mode), string.Empty, name, value, encrypt);
        }

        /// <summary>
        /// Saves into the subkey key (for example "Cache" or @"Overlays\42"). The value is a
        /// string, which keeps (name, value, encrypt) calls from matching this overload.
        /// </summary>
        public static void SaveToRegistry(string key, string name, string value, bool encrypt = false)
        {
            SaveToRegistryInternal(RegKey, key, name, value, encrypt);
        }

        private static void SaveToRegistryInternal(string regKey, string key, string name, object value, bool encrypt)
        {
            try
            {
                // CreateSubKey creates any missing part of the path.
                RegistryKey savingkey = Registry.CurrentUser.CreateSubKey(GetKeyPath(regKey, key));
                if (savingkey != null)
                {
                    // With encrypt, value must be a string; anything else throws and, since the
                    // exception is caught, nothing is saved.
                    if (encrypt)
                        savingkey.SetValue(name, ValsaVik.Common.Helpers.Crypto.EncryptStringAES((string)value));
                    else
                        savingkey.SetValue(name, value ?? string.Empty);

                    savingkey.Close();
                }
            }
            catch
            {

            }
        }

        public static string GetFromRegistry(string name)
        {
            return GetFromRegistry(name, string.Empty);
        }

        public static string GetFromRegistry(string name, string defaultValue)
        {
            return GetFromRegistry(string.Empty, name, defaultValue, false);
        }

        public static string GetFromRegistry(string name, string defaultValue, bool decrypt = false)
        {
            return GetFromRegistry(string.Empty, name, defaultValue, decrypt);
        }

        /// <summary>
        /// Reads from the key of the given mode, whatever the current mode is.
        /// </summary>
        public static string GetFromRegistry(string name, string defaultValue, bool decrypt, AppModes mode)
        {
            object obj = GetFromRegistryInternal(GetRegKey(mode), string.Empty, name, defaultValue, decrypt);
            return obj != null ? obj.ToString() : defaultValue;
        }

        public static string GetFromRegistry(string key, string name, string defaultValue, bool decrypt = false)
        {
            string retVal = defaultValue;
            try
            {
                object obj = GetFromRegistryInternal(RegKey, key, name, defaultValue, decrypt);
                // A stored number is returned as its text.
                retVal = obj != null ? obj.ToString() : defaultValue;
            }
            catch
            {
                retVal = defaultValue;
            }

            return retVal;
        }

        private static object GetFromRegistryInternal(string regKey, string key, string name, object defaultValue, bool decrypt = false)
        {
            object retVal = defaultValue;
            try
            {
                // A missing subkey leaves rk null; the resulting exception is caught and
                // defaultValue is returned.
                using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(GetKeyPath(regKey, key)))
                {
                    object value = rk.GetValue(name, defaultValue);
                    // GetValue returns the very defaultValue object when the name is absent, so
                    // this reference check detects a missing value and skips decryption.
                    if (value != null && value != defaultValue)
                    {
                        if (decrypt)
                            retVal = ValsaVik.Common.Helpers.Crypto.DecryptStringAES(value.ToString());
                        else
                            retVal = value;
                    }
                }
            }
            catch
            {

            }

            return retVal;
        }

        /// <summary>
        /// The stored value as the registry holds it (a string, an int...), or null.
        /// </summary>
        public static object GetValue(string name)
        {
            return GetFromRegistryInternal(RegKey, string.Empty, name, null);
        }

        public static string[] GetValueNames(string key)
        {
            try
            {
                using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(GetKeyPath(RegKey, key)))
                    return rk.GetValueNames();
            }
            catch
            {

            }

            return new string[0];
        }

        public static string[] GetKeyNames(string key)
        {
            try
            {
                using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(GetKeyPath(RegKey, key)))
                    return rk.GetSubKeyNames();
            }
            catch
            {

            }

            return new string[0];
        }

        public static bool GetFromRegistryBool(string name, bool defaultValue)
        {
            return GetFromRegistryBool(string.Empty, name, defaultValue, false);
        }

        public static bool GetFromRegistryBool(string name, bool defaultValue, AppModes mode)
        {
            bool retVal = defaultValue;
            try
            {
                retVal = Convert.ToBoolean(GetFromRegistryInternal(GetRegKey(mode), string.Empty, name, defaultValue));
            }
            catch
            {

            }
            return retVal;
        }

        public static bool GetFromRegistryBool(string key, string name, bool defaultValue, bool decrypt = false)
        {
            bool retVal = defaultValue;
            try
            {
                object obj = GetFromRegistryInternal(RegKey, key, name, defaultValue, decrypt);
                if (obj != null)
                {
                    // Convert is applied to the stored or decrypted value, so a string such as
                    // "True" works; a value that does not convert leaves defaultValue.
                    retVal = Convert.ToBoolean(obj);
                }
            }
            catch
            {

            }
            return retVal;
        }

        public static int GetFromRegistryInt(string name, int defaultValue)
        {
            return GetFromRegistryInt(string.Empty, name, defaultValue, false);
        }

        public static int GetFromRegistryInt(string key, string name, int defaultValue, bool decrypt = false)
        {
            int retVal = defaultValue;
            try
            {
                object obj = GetFromRegistryInternal(RegKey, key, name, defaultValue, decrypt);
                if (obj != null)
                {
                    // Example: a string value "42" gives 42, while "abc" throws and defaultValue
                    // is returned.
                    retVal = Convert.ToInt32(obj);
                }
            }
            catch
            {

            }
            return retVal;
        }

        public static void DeleteValue(string name)
        {
            try
            {
                // Acts only on values directly under the mode's key, not on values in subkeys.
                using (RegistryKey saveKey = Registry.CurrentUser.OpenSubKey(RegKey, true))
                    saveKey.DeleteValue(name);
            }
            catch
            {

            }
        }

        public static void DeleteKey(string name)
        {
            try
            {
                using (RegistryKey saveKey = Registry.CurrentUser.OpenSubKey(RegKey, true))
                    // With false, a missing subkey is not an error.
                    saveKey.DeleteSubKeyTree(name, false);
            }
            catch
            {

            }
        }

        public static string XmlSerializeToString(object objectInstance)
        {
            XmlSerializerNamespaces xns = new XmlSerializerNamespaces();
            // An empty prefix and namespace stop the xsi and xsd namespace declarations from being
            // written.
            xns.Add("", "");

            XmlSerializer serializer = new XmlSerializer(objectInstance.GetType());
            StringBuilder sb = new StringBuilder();
            // StringWriter reports UTF-16, so the XML declaration says utf-16.
            using (StringWriter writer = new StringWriter(sb))
            {
                serializer.Serialize(writer, objectInstance, xns);
            }

            return sb.ToString();
        }

        public static Object XmlDeserializeFromString(string objectData, Type type)
        {
            // type must match the root element the data was serialized from, or Deserialize
            // throws.
            var serializer = new XmlSerializer(type);
            object result;

            using (TextReader reader = new StringReader(objectData))
            {
                result = serializer.Deserialize(reader);
            }

            return result;
        }
    }
}
