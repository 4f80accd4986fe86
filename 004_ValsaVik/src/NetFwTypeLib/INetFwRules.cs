/*
 * COM interop view of the Windows Firewall rule collection, supporting adding a rule and
 * enumerating existing ones with foreach.
 */
#pragma warning disable 1591

namespace NetFwTypeLib
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("9C4C6277-5027-441E-AFAE-CA1F542DA009")]
    [TypeIdentifier]
    [ComImport]
    public interface INetFwRules : IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void Add([MarshalAs(UnmanagedType.Interface), In] INetFwRule rule);

        /// <summary>
        /// DispId -4 is the COM new-enum slot; the custom marshaler turns its enumerator into a
        /// .NET IEnumerator, which foreach then uses.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)]
        new IEnumerator GetEnumerator();
    }
}

#pragma warning restore 1591
