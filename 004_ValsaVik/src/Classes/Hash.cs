using System;
using System.Security.Cryptography;
using System.Text;
using System.Management;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Builds a machine fingerprint from WMI hardware properties and exposes the MD5 helpers that
    /// turn it into a hex string.
    /// </summary>
    class Hash
    {
        public static string GetMachineId()
        {
            // The first value of each listed property is appended; failed lookups add a marker instead.

            string[,] propertyRetrievalMap = new string[,] {
                {"Win32_Processor", "UniqueId"},
                {"Win32_Processor", "ProcessorId"},
                {"Win32_Processor", "Name"},
                {"Win32_Processor", "Manufacturer"},
                {"Win32_BIOS", "Manufacturer"},
                {"Win32_BIOS", "SMBIOSBIOSVersion"},
                {"Win32_BIOS", "IdentificationCode"},
                {"Win32_BIOS", "SerialNumber"},
                {"Win32_BIOS", "ReleaseDate"},
                {"Win32_BIOS", "Version"},
                {"Win32_BaseBoard", "Model"},
                {"Win32_BaseBoard", "Manufacturer"},
                {"Win32_BaseBoard", "Name"},
                {"Win32_BaseBoard", "SerialNumber"},
            };

            StringBuilder sb = new StringBuilder();

            // Order of the map rows fixes the order of appended lines, so reordering or adding
            // rows changes every resulting id.
            for (int i = 0; i < propertyRetrievalMap.GetLength(0); i++)
            {
                string propValue = string.Empty;
                string wmiClass = propertyRetrievalMap[i, 0];
                string wmiProperty = propertyRetrievalMap[i, 1];

                try
                {
                    using (ManagementObjectSearcher mos =
                     new ManagementObjectSearcher(string.Format("SELECT {0} FROM {1} {2}", wmiProperty, wmiClass, "")
                    ))
                    using (ManagementObjectCollection moc = mos.Get())
                    foreach (ManagementObject mo in moc)
                    using (mo)
                    {
                        // Non-string property values become null and add nothing, so they leave no
                        // trace in the fingerprint.
                        propValue = (mo[wmiProperty] as string);
                        if (propValue != null)
                        {
                            sb.AppendLine(propValue);
                        }

                        // Only using first instance
                        break;
                    }
                }
                catch
                {
                    // Only a thrown query adds the marker; an empty result set adds no line at
                    // all.
                    sb.AppendLine("NoInfo");
                }
            }
            
            return GetHash(sb.ToString()); 
        }

        public static string GetHash( string input )
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

            // ASCII encoding turns every non-ASCII character into '?', so distinct inputs
            // differing only there hash alike.
            byte[] data = UTF8Encoding.ASCII.GetBytes(input);
            data = md5.ComputeHash(data);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                // Groups the 16 digest bytes in pairs, giving eight 4-digit groups such as
                // "0A1B-2C3D-...".
                if (i > 0 && i % 2 == 0)
                    sb.Append('-');
                sb.AppendFormat("{0:X2}", data[i]);
            }
            return sb.ToString();
        }

        public static string GetMachineHash()
        {
            // Hashes the already hashed id a second time, so this value never equals GetMachineId
            // for the same machine.
            return GetHash(GetMachineId());
        }
    }
}
