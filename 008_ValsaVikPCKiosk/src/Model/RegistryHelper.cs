/*
 * Stores and reads settings in a fixed subtree of the current user's registry hive, can pass
 * string values through the Crypto helper's encrypt and decrypt calls, and converts objects to and
 * from XML strings. Every registry method builds its path by appending an optional subkey to
 * RegKey. The typed getters all go through GetFromRegistryInternal, which returns the caller's
 * default when the value is absent, and then convert its result. Registry failures are swallowed:
 * writes do nothing, and reads fall back to the default or an empty array. The XML helpers do not
 * touch the registry and let their exceptions reach the caller.
 */
using System;
using System.Text;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.IO;

namespace ValsaVik.PCKiosk.Model
{
    public static class RegistryHelper
    {

        /// <summary>
        /// Root path relative to HKEY_CURRENT_USER; every method below works beneath it.
        /// </summary>
        private static string RegKey
        {
            get
            {
                return "Software\\ValsaVik\\PC Kiosk";
            }
        }

        /// <summary>
        /// A two-argument call binds here rather than to the overload with an optional flag, and
        /// both write unencrypted to the root key.
        /// </summary>
        public static void SaveToRegistry(string name, object value)
        {
            SaveToRegistry(string.Empty, name, value, false);
        }

        public static void SaveToRegistry(string name, object value, bool encrypt = false)
        {
            SaveToRegistry(string.Empty, name, value, encrypt);
        }

        public static void SaveToRegistry(string key, string name, object value, bool encrypt = false)
        {
            try
            {
                // CreateSubKey opens the key, or creates it along with any missing parents.
                // Example: key "Printers" gives RegKey + @"\Printers", while a null or empty key
                // gives RegKey itself with no trailing backslash.
                RegistryKey savingkey = Registry.CurrentUser.CreateSubKey(string.Format("{0}{1}{2}", RegKey, (string.IsNullOrEmpty(key) ? "" : @"\"), key));
                if (savingkey != null)
                {

                    // Encrypting casts value to string, so a non-string value throws
                    // InvalidCastException; the catch below swallows it and nothing is stored.
                    if (encrypt)
                        savingkey.SetValue(name, ValsaVik.Common.Helpers.Crypto.EncryptStringAES((string)value));
                    else
                        savingkey.SetValue(name, value);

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
        /// A stored value that is not a string, such as a DWORD, comes back as null through the as
        /// cast. Only a missing value or a failure returns defaultValue.
        /// </summary>
        public static string GetFromRegistry(string key, string name, string defaultValue, bool decrypt = false)
        {
            string retVal = defaultValue;
            try
            {
                object obj = GetFromRegistryInternal(key, name, defaultValue, decrypt);
                retVal = obj as string;

            }
            catch
            {
                retVal = defaultValue;
            }

            return retVal;
        }

        /// <summary>
        /// Returns defaultValue, not null, when the key or value is missing. OpenSubKey yields null
        /// for a missing key, the GetValue call then throws, and the empty catch leaves retVal at
        /// the default.
        /// </summary>
        private static object GetFromRegistryInternal(string key, string name, object defaultValue, bool decrypt = false)
        {
            object retVal = defaultValue;
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(string.Format("{0}{1}{2}", RegKey, (string.IsNullOrEmpty(key) ? "" : @"\"), key));
                object value = rk.GetValue(name, defaultValue);
                // This is a reference comparison: GetValue returns the very defaultValue object
                // when the name is absent, so the default is never decrypted. The typed getters
                // box their default once when calling here, so the same instance reaches GetValue
                // and the check holds for them too.
                if (value != null && value != defaultValue)
                {

                    // Decryption works on the value's text form; if it throws, retVal stays at the
                    // default.
                    if (decrypt)
                        retVal = ValsaVik.Common.Helpers.Crypto.DecryptStringAES(value.ToString());
                    else
                        retVal = value;
                }
            }
            catch
            {

            }

            return retVal;
        }


        /// <summary>
        /// Lists the value names directly under the subkey; a missing subkey ends in the catch and
        /// an empty array.
        /// </summary>
        public static string[] GetValueNames(string key)
        {
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(string.Format("{0}{1}{2}", RegKey, (string.IsNullOrEmpty(key) ? "" : @"\"), key));
                return rk.GetValueNames();
            }
            catch
            {

            }

            return new string[0];
        }

        /// <summary>
        /// Lists the immediate child key names; as above, a missing subkey gives an empty array.
        /// </summary>
        public static string[] GetKeyNames(string key)
        {
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(string.Format("{0}{1}{2}", RegKey, (string.IsNullOrEmpty(key) ? "" : @"\"), key));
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

        /// <summary>
        /// Convert.ToBoolean accepts a stored int (nonzero is true) or the text "True"/"False" in
        /// any case. Anything it cannot convert throws and leaves the default.
        /// </summary>
        public static bool GetFromRegistryBool(string key, string name, bool defaultValue, bool decrypt = false)
        {
            bool retVal = defaultValue;
            try
            {
                object obj = GetFromRegistryInternal(key, name, defaultValue, decrypt);
                if (obj != null)
                {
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
        /// <summary>
        /// A DWORD arrives as an int. Text such as "42" is parsed in the current culture, and text
        /// that cannot be parsed keeps the default.
        /// </summary>
        public static int GetFromRegistryInt(string key, string name, int defaultValue, bool decrypt = false)
        {
            int retVal = defaultValue;
            try
            {
                object obj = GetFromRegistryInternal(key, name, defaultValue, decrypt);
                if (obj != null)
                {
                    retVal = Convert.ToInt32(obj);
                }
            }
            catch
            {

            }
            return retVal;

        }


        public static double GetFromRegistryDouble(string name, double defaultValue)
        {
            return GetFromRegistryDouble(string.Empty, name, defaultValue, false);

        }
        /// <summary>
        /// A stored string is parsed using the current culture, so "1.5" gives 1.5 only where the
        /// decimal separator is a period. Text that fails to parse keeps the default.
        /// </summary>
        public static double GetFromRegistryDouble(string key, string name, double defaultValue, bool decrypt = false)
        {
            double retVal = defaultValue;
            try
            {
                object obj = GetFromRegistryInternal(key, name, defaultValue, decrypt);
                if (obj != null)
                {
                    retVal = Convert.ToDouble(obj);
                }
            }
            catch
            {

            }
            return retVal;
        }

        /// <summary>
        /// Acts only on values directly under RegKey, not on values in nested subkeys. A missing
        /// value throws, and the exception is ignored.
        /// </summary>
        public static void DeleteValue(string name)
        {
            try
            {
                RegistryKey saveKey = Registry.CurrentUser.OpenSubKey(RegKey, true);
                saveKey.DeleteValue(name);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Removes the named child of RegKey with everything below it; the false argument makes a
        /// missing subkey no error.
        /// </summary>
        public static void DeleteKey(string name)
        {
            try
            {
                RegistryKey saveKey = Registry.CurrentUser.OpenSubKey(RegKey, true);
                saveKey.DeleteSubKeyTree(name, false);
            }
            catch
            {

            }
        }

        public static string XmlSerializeToString(object objectInstance)
        {
            // Mapping the empty prefix to the empty namespace keeps XmlSerializer from adding the
            // xsi and xsd declarations to the root element.
            XmlSerializerNamespaces xns = new XmlSerializerNamespaces();
            xns.Add("", "");
            
            // The serializer is built from the runtime type, so a derived instance is written with
            // its own members.
            XmlSerializer serializer = new XmlSerializer(objectInstance.GetType());
            StringBuilder sb = new StringBuilder();
            using (StringWriter writer = new StringWriter(sb))
            {
                serializer.Serialize(writer, objectInstance, xns);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Unlike the registry methods, this throws InvalidOperationException to the caller for
        /// malformed XML or XML that does not match the type.
        /// </summary>
        public static Object XmlDeserializeFromString(string objectData, Type type)
        {
            var serializer = new XmlSerializer(type);
            object result;

            using (TextReader reader = new StringReader(objectData))
            {
                result = serializer.Deserialize(reader);
            }

            return result;
        }

    }


    /// <summary>
    /// A plain pair of paths with no logic of its own.
    /// </summary>
    class SelectedFile
    {
        public string DataPath
        {
            get;
            set;
        }
        public string ImagePath
        {
            get;
            set;
        }
    }
}
