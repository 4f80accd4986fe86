using System;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Creates the COM object of a ProgID. Where there is no COM (Mono), the class of this program
    /// whose full name is the ProgID stands in (stubs/HNetCfg, stubs/Photoshop); null when there is none.
    /// </summary>
    internal static class ComObjects
    {
        public static object Create(string progId)
        {
            var type = Environment.OSVersion.Platform == PlatformID.Win32NT
                ? Type.GetTypeFromProgID(progId)
                : typeof(ComObjects).Assembly.GetType(progId);
            return type == null ? null : Activator.CreateInstance(type);
        }
    }
}
