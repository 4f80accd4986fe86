/*
 * COM interop view of a single Windows Firewall rule, limited to its name, protocol, local ports
 * and enabled state; strings cross as BSTRs and each property is reached by its type library
 * DispId.
 */
#pragma warning disable 1591

namespace NetFwTypeLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("AF230D27-BABA-4E42-ACED-F524F22CFCE2")]
    [TypeIdentifier]
    [ComImport]
    public interface INetFwRule
    {
        [DispId(1)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] set; }

        /// <summary>
        /// IANA protocol number, for example 6 for TCP or 17 for UDP.
        /// </summary>
        [DispId(5)]
        int Protocol { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] set; }

        /// <summary>
        /// Ports travel as one comma-separated string that may hold ranges, for example "80,443".
        /// </summary>
        [DispId(6)]
        string LocalPorts { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] set; }

        [DispId(14)]
        bool Enabled { [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] set; }
    }
}

#pragma warning restore 1591
