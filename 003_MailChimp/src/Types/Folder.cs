/*
 * Defines a folder record with an id, name, creation date and folder kind, serialized through data
 * contracts under the member names folder_id, name, date_created and type. Ordering, equality and
 * hashing all use the same four fields. Ordering is lexicographic: the folder id decides first,
 * then the name, then the creation date, then the kind, and the first comparison that is not zero
 * gives the result. The record's CompareTo overloads check for null and then hand off to the two
 * module-level compare functions. Equals and GetHashCode cover the same fields, so records that
 * are equal also hash alike.
 */
namespace MailChimp.Types
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using Microsoft.FSharp.Core;

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Folder
    {
        /// <summary>
        /// Compares the four fields in order and returns at the first one that differs. For
        /// example, ids 3 and 7 give -1 without the names being read, and equal ids with names "A"
        /// and "B" are decided by the name.
        /// </summary>
        internal static int CompareFolders(Folder.FolderRecord @this, Folder.FolderRecord obj, Unit unitVar)
        {
            int num;
            IComparer genericComparer = LanguagePrimitives.GenericComparer;
            int folderID = @this.FolderIdValue;
            int num3 = obj.FolderIdValue;
            // Using explicit less-than and greater-than checks gives exactly -1, 0 or 1, so even
            // int.MinValue against int.MaxValue orders correctly, which a subtraction would not
            // guarantee.
            if (folderID < num3)
            {
                num = -1;
            }
            else
            {
                num = (folderID > num3) ? 1 : 0;
            }
            int num2 = num;
            if (num2 < 0)
            {
                return num2;
            }
            if (num2 > 0)
            {
                return num2;
            }
            genericComparer = LanguagePrimitives.GenericComparer;
            // Ordinal comparison goes by character code and ignores culture, so "Apple" sorts
            // before "apple" ('A' is 65, 'a' is 97). Only the sign is used, and the value returned
            // may be larger than 1 in magnitude.
            folderID = string.CompareOrdinal(@this.NameValue, obj.NameValue);
            if (folderID < 0)
            {
                return folderID;
            }
            if (folderID > 0)
            {
                return folderID;
            }
            genericComparer = LanguagePrimitives.GenericComparer;
            MCDateTime dateCreated = @this.DateCreatedValue;
            MCDateTime time2 = obj.DateCreatedValue;
            // The date comparison gets the default generic comparer, while the structural overload
            // below passes in the caller's comparer.
            num3 = dateCreated.CompareTo(time2, genericComparer);
            if (num3 < 0)
            {
                return num3;
            }
            if (num3 > 0)
            {
                return num3;
            }
            genericComparer = LanguagePrimitives.GenericComparer;
            Folder.Type type = @this.TypeValue;
            Folder.Type type3 = obj.TypeValue;
            // Kinds compare by their underlying values, so Campaign (0) sorts before Autoresponder
            // (1).
            if (type < type3)
            {
                return -1;
            }
            return ((type > type3) ? 1 : 0);
        }

        /// <summary>
        /// Follows the same field order and tie-breaking as CompareFolders, but passes the supplied
        /// comparer to the date comparison. The structural CompareTo reaches this method.
        /// </summary>
        internal static int CompareFoldersWithComparer(IComparer comp, Folder.FolderRecord @this, Folder.FolderRecord objTemp, Unit unitVar)
        {
            int num;
            int folderID = @this.FolderIdValue;
            int num3 = objTemp.FolderIdValue;
            if (folderID < num3)
            {
                num = -1;
            }
            else
            {
                num = (folderID > num3) ? 1 : 0;
            }
            int num2 = num;
            if (num2 < 0)
            {
                return num2;
            }
            if (num2 > 0)
            {
                return num2;
            }
            folderID = string.CompareOrdinal(@this.NameValue, objTemp.NameValue);
            if (folderID < 0)
            {
                return folderID;
            }
            if (folderID > 0)
            {
                return folderID;
            }
            MCDateTime time = @this.DateCreatedValue;
            MCDateTime time2 = objTemp.DateCreatedValue;
            num3 = time.CompareTo(time2, comp);
            if (num3 < 0)
            {
                return num3;
            }
            if (num3 > 0)
            {
                return num3;
            }
            Folder.Type left = @this.TypeValue;
            Folder.Type type3 = objTemp.TypeValue;
            if (left < type3)
            {
                return -1;
            }
            return ((left > type3) ? 1 : 0);
        }
        /// <summary>
        /// Once constructed, the record is read only through its getters. Its fields are internal,
        /// so other code in the assembly can still reach them.
        /// </summary>
        [Serializable, DataContract(Namespace="")]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class FolderRecord : IEquatable<Folder.FolderRecord>, IStructuralEquatable, IComparable<Folder.FolderRecord>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// IsRequired=false lets input leave the member out, in which case the field keeps its
            /// default, for example 0 for the id.
            /// </summary>
            [DataMember(Name="folder_id", IsRequired=false, EmitDefaultValue=true), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int FolderIdValue;
            [DataMember(Name="name", IsRequired=false, EmitDefaultValue=true), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string NameValue;
            [DataMember(Name="date_created", IsRequired=false, EmitDefaultValue=true), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal MCDateTime DateCreatedValue;
            /// <summary>
            /// The kind goes on the wire as the EnumMember strings declared on Folder.Type, not as
            /// the number.
            /// </summary>
            [DataMember(Name="type", IsRequired=false, EmitDefaultValue=true), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Folder.Type TypeValue;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int FolderID
            {
                get
                {
                    return this.FolderIdValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string Name
            {
                get
                {
                    return this.NameValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public MCDateTime DateCreated
            {
                get
                {
                    return this.DateCreatedValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public Folder.Type Type
            {
                get
                {
                    return this.TypeValue;
                }
            }

            /// <summary>
            /// Stores the arguments without any checks, so the name may be null. Comparison and
            /// hashing both cope with a null name.
            /// </summary>
            public FolderRecord(int folderID, string name, MCDateTime dateCreated, Folder.Type type)
            {
                this.FolderIdValue = folderID;
                this.NameValue = name;
                this.DateCreatedValue = dateCreated;
                this.TypeValue = type;
            }

            /// <summary>
            /// A null argument ranks below any instance, so the result is 1.
            /// </summary>
            public int CompareTo(Folder.FolderRecord obj)
            {
                if (this == null)
                {
                    return ((obj == null) ? 0 : -1);
                }
                if (obj == null)
                {
                    return 1;
                }
                return Folder.CompareFolders(this, obj, null);
            }

            /// <summary>
            /// The cast throws InvalidCastException when the argument is some other type. A null
            /// argument casts to null and falls through to the null ranking.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((Folder.FolderRecord) obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                Folder.FolderRecord objTemp = (Folder.FolderRecord) obj;
                if (this == null)
                {
                    return ((objTemp == null) ? 0 : -1);
                }
                if (objTemp == null)
                {
                    return 1;
                }
                return Folder.CompareFoldersWithComparer(comp, this, objTemp, null);
            }

            /// <summary>
            /// Folds the fields in the order Type, DateCreated, Name, FolderId, and each step
            /// computes hash = C + (field + (hash &lt;&lt; 6) + (hash &gt;&gt; 2)). The arithmetic
            /// wraps silently under default unchecked C#. For example, the first step with hash 0
            /// gives -1640531527 for Campaign and -1640531526 for Autoresponder.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }
                int hash = 0;
                hash = -1640531527 + (((int) this.TypeValue) + ((hash << 6) + (hash >> 2)));
                int num2 = -1640531527;
                MCDateTime dateCreated = this.DateCreatedValue;
                hash = num2 + (dateCreated.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                int num3 = -1640531527;
                string name = this.NameValue;
                // A null name adds 0 rather than calling a method on null.
                int num4 = (name == null) ? 0 : name.GetHashCode();
                hash = num3 + (num4 + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (this.FolderIdValue + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public sealed override int GetHashCode()
            {
                // Uses the generic equality comparer, so the date hash here matches the one used
                // by the structural overload under default settings.
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// An argument of any other type becomes null through the as cast, so the result is
            /// false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                Folder.FolderRecord other = obj as Folder.FolderRecord;
                if (this == null)
                {
                    return (obj == null);
                }
                if (other == null)
                {
                    return false;
                }
                if (this.FolderIdValue != other.FolderIdValue)
                {
                    return false;
                }
                // string.Equals compares ordinally and is case-sensitive, and two null names count
                // as equal.
                if (!string.Equals(this.NameValue, other.NameValue))
                {
                    return false;
                }
                MCDateTime dateCreated = this.DateCreatedValue;
                MCDateTime time2 = other.DateCreatedValue;
                // The kinds are compared only when the dates are equal, because && stops at the
                // first false.
                return (dateCreated.Equals(time2, comp) && (this.TypeValue == other.TypeValue));
            }

            public bool Equals(Folder.FolderRecord obj)
            {
                if (this == null)
                {
                    return (obj == null);
                }
                if (obj == null)
                {
                    return false;
                }
                if (this.FolderIdValue != obj.FolderIdValue)
                {
                    return false;
                }
                if (!string.Equals(this.NameValue, obj.NameValue))
                {
                    return false;
                }
                // Compares the dates with F# generic equality, where the structural overload
                // instead uses the comparer it is given.
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCDateTime>(this.DateCreatedValue, obj.DateCreatedValue))
                {
                    return false;
                }
                return (this.TypeValue == obj.TypeValue);
            }

            public sealed override bool Equals(object obj)
            {
                Folder.FolderRecord other = obj as Folder.FolderRecord;
                // Returns false for null or for any object that is not a FolderRecord, and
                // otherwise uses the typed Equals.
                return (((other != null) && this.Equals(other)) ? true : false);
            }
        }
        /// <summary>
        /// The EnumMember values "campaign" and "autoresponder" are the strings that appear in
        /// serialized data for each kind.
        /// </summary>
        [Serializable, DataContract(Namespace="")]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public enum Type
        {
            [EnumMember(Value="campaign")]
            Campaign = 0,
            [EnumMember(Value="autoresponder")]
            Autoresponder = 1
        }
    }
}
