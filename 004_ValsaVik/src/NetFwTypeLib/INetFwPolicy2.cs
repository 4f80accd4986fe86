/*
 * COM interop view of the Windows Firewall policy, exposing its active profile types and its rule
 * collection.
 */
#pragma warning disable 1591

namespace NetFwTypeLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("98325047-C671-4174-8D81-DEFCD3F03186")]
    [TypeIdentifier]
    [ComImport]
    public interface INetFwPolicy2
    {
        /// <summary>
        /// Bitmask of the firewall profiles currently active, such as domain, private or public.
        /// </summary>
        [DispId(1)]
        int CurrentProfileTypes { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }

        [DispId(7)]
        INetFwRules Rules { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] get; }
    }
}

#pragma warning restore 1591
