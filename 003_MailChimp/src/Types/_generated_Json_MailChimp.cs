/*
 * Defines MCSeq<T>, a value that is either one item (SingleValue), a sequence of items
 * (SequenceValue), or null. Callers build it with Create, the implicit conversion from T or the
 * Null property, and read it back through SnValue or SqValue, which throw when the case doesn't
 * match. Equality and hashing first tell the cases apart by tag and then compare the stored item
 * with F# generic equality. ToString and IValue.Value turn either case into one comma-separated
 * string. The nested debug view classes give the debugger a single Item property per case.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Globalization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using Microsoft.FSharp.Linq;
using MailChimp;
using MailChimp.Types;

namespace MailChimp.Types{
    /// <summary>
    /// With UseNullAsTrueValue, null is a legal MCSeq value, the one GetTag reports as 0 and Null
    /// returns; the internal constructor keeps code outside the assembly from adding cases.
    /// </summary>
    [global::System.Serializable]
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")][global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)][global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet=global::System.Runtime.InteropServices.CharSet.Auto)][global::Microsoft.FSharp.Core.DefaultAugmentationAttribute(false)][global::Microsoft.FSharp.Core.CompilationRepresentationAttribute(global::Microsoft.FSharp.Core.CompilationRepresentationFlags.UseNullAsTrueValue)]public class MCSeq<T> : global::System.IEquatable<MCSeq<T>>, global::System.Collections.IStructuralEquatable, global::MailChimp.Types.IValue{
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]internal MCSeq(){
        }
        /// <summary>
        /// The cases get these tags: SequenceValue 2, SingleValue 1, and 0 for null or any other
        /// instance. The equality methods compare tags before casting.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]public static int GetTag(MCSeq<T> a){
            if ((object)a is MCSeq<T>.SequenceValue)
            {
                return 2;
            }else if ((object)a is MCSeq<T>.SingleValue)
            {
                return 1;
            }
            return 0;
        }
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]internal object __DebugDisplay(){
            // Formats with F#'s %A structured printer; the DebuggerDisplay attributes call this.
            global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<MCSeq<T>,string>,Unit,string,string,string> printFormat = new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<MCSeq<T>,string>,global::Microsoft.FSharp.Core.Unit,string,string,string>("%+0.8A");return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MCSeq<T>,string>>(printFormat).Invoke(this);
        }
        /// <summary>
        /// Mixes the item's hash with the tag. For example, a SingleValue has num 1, so
        /// (1&lt;&lt;6)+(1&gt;&gt;2) is 64 and the result is -1640531527 + (hash(item) + 64); a
        /// SequenceValue uses 2, which gives 128.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp){
            if (this == null)
            {
                return 0;
            }else {
                int num = 0;
                MCSeq<T>.SingleValue single = this as MCSeq<T>.SingleValue;
                if ((object)single != null)
                {
                    num = 1;
                    return -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<T>(comp, single.item) + ((num << 6) + (num >> 2)));
                }
                MCSeq<T>.SequenceValue sequence = this as MCSeq<T>.SequenceValue;
                if ((object)sequence != null)
                {
                    num = 2;
                    return -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Collections.Generic.IEnumerable<T>>(comp, sequence.item) + ((num << 6) + (num >> 2)));
                }
                // An instance that is neither case hashes to 0.
                return num;
            }
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]public sealed override int GetHashCode(){
            // Delegates to the comparer overload with F#'s GenericEqualityComparer, so the item is
            // hashed by F# generic rules.
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]public bool Equals(object obj,global::System.Collections.IEqualityComparer comp){
            if (this == null)
            {
                return obj == null;
            }else {
                // Returns false for an object that isn't an MCSeq<T>. When the tags match, the
                // casts on other below cannot fail, because the tag fixes its case.
                if (global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<MCSeq<T>>(obj))
                {
                    MCSeq<T> other = (MCSeq<T>)(obj);
                    if (GetTag(this) == GetTag(other))
                    {
                        MCSeq<T>.SingleValue single = this as MCSeq<T>.SingleValue;
                        if ((object)single != null)
                        {
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<T>(comp, single.item, ((MCSeq<T>.SingleValue)(other)).item);
                        }
                        MCSeq<T>.SequenceValue sequence = this as MCSeq<T>.SequenceValue;
                        if ((object)sequence != null)
                        {
                            // Sequences are compared as the stored IEnumerable objects through
                            // comp; this code does not enumerate them itself.
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::System.Collections.Generic.IEnumerable<T>>(comp, sequence.item, ((MCSeq<T>.SequenceValue)(other)).item);
                        }
                        // Both sides are tagged 0 here, so they count as equal.
                        return true;
                    }
                    return false;
                }
                return false;
            }
        }
        /// <summary>
        /// Throws InvalidOperationException unless this is a SingleValue.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationRepresentationAttribute(global::Microsoft.FSharp.Core.CompilationRepresentationFlags.Instance)]
        public T SnValue{
            get{
                if ((object)this is MCSeq<T>.SingleValue)
                {
                    return ((MCSeq<T>.SingleValue)(this)).item;
                }else {
                    throw new InvalidOperationException("Value is not Sn");
                }
            }
        }
        /// <summary>
        /// Throws InvalidOperationException unless this is a SequenceValue; the sequence comes back
        /// exactly as stored, not copied.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationRepresentationAttribute(global::Microsoft.FSharp.Core.CompilationRepresentationFlags.Instance)]
        public IEnumerable<T> SqValue{
            get{
                if ((object)this is MCSeq<T>.SequenceValue)
                {
                    return ((MCSeq<T>.SequenceValue)(this)).item;
                }else {
                    throw new InvalidOperationException("Value is not Sq");
                }
            }
        }
        /// <summary>
        /// Lets a bare T be passed where an MCSeq&lt;T&gt; is expected, always producing a
        /// SingleValue.
        /// </summary>
        public static implicit operator MCSeq<T>(T x){
            return new MCSeq<T>.SingleValue(x);
        }
        /// <summary>
        /// Explicit because it can fail: a SequenceValue throws InvalidOperationException through
        /// SnValue, and a null x throws NullReferenceException on the property access.
        /// </summary>
        public static explicit operator T(MCSeq<T> x){
            return x.SnValue;
        }
        /// <summary>
        /// Null is a state of its own, distinct from a SequenceValue holding an empty sequence.
        /// </summary>
        public static MCSeq<T> Null{
            get{
                return ((MCSeq<T>)null);
            }
        }
        public static MCSeq<T> Create(T x){
            return new MCSeq<T>.SingleValue(x);
        }
        /// <summary>
        /// Wraps the sequence as given; an empty sequence still yields a SequenceValue, not null.
        /// </summary>
        public static MCSeq<T> Create(IEnumerable<T> x){
            return new MCSeq<T>.SequenceValue(x);
        }
        public override string ToString(){
            string text;
            MCSeq<T>.SingleValue single = this as MCSeq<T>.SingleValue;
            if ((object)single != null)
            {
                // A single item is put into a one-element F# list so both cases go through the
                // same joinSeq call with separator ", ".
                text = InputHelper.joinSeq<T>(", ", (IEnumerable<T>)(global::Microsoft.FSharp.Collections.FSharpList<T>.Cons(single.item, global::Microsoft.FSharp.Collections.FSharpList<T>.Empty)));
            }else {
                MCSeq<T>.SequenceValue sequence = this as MCSeq<T>.SequenceValue;
                if ((object)sequence != null)
                {
                    text = InputHelper.joinSeq<T>(", ", sequence.item);
                }else {
                    // Null or any instance that is neither case gives an empty string.
                    text = "";
                }
            }
            // Any comma followed by a backslash loses the backslash, so a,\b becomes a,b. This
            // applies to the whole joined text, including commas inside items.
            return text.Replace(",\\", ",");
        }
        object global::MailChimp.Types.IValue.Value{
            get{
                // Neither case declared here implements IFormattable, so for them this ends in the
                // ToString override above and the value is the joined text.
                object b = (object)(this);if (b!=null)
                {global::System.IFormattable _IFormattable;if ((_IFormattable=(b as global::System.IFormattable))!=null)
                { System.IFormattable e = (System.IFormattable)(_IFormattable);return e.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture);}else {
                        object d = b;return d.ToString();
                    }
                }return "";
            }
        }
        /// <summary>
        /// Typed equality using F#'s ER generic equality. It returns false for a null argument and
        /// compares the items only after the tags match, as the comparer overload does.
        /// </summary>
        public bool Equals(MCSeq<T> obj){
            if (this == null)
            {
                return obj == null;
            }else {
                if (obj != null)
                {
                    if (GetTag(this) == GetTag(obj))
                    {
                        MCSeq<T>.SingleValue single = this as MCSeq<T>.SingleValue;
                        if ((object)single != null)
                        {
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<T>(single.item, ((MCSeq<T>.SingleValue)(obj)).item);
                        }
                        MCSeq<T>.SequenceValue sequence = this as MCSeq<T>.SequenceValue;
                        if ((object)sequence != null)
                        {
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IEnumerable<T>>(sequence.item, ((MCSeq<T>.SequenceValue)(obj)).item);
                        }
                        return true;
                    }
                    return false;
                }else {
                    return false;
                }
            }
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]public sealed override bool Equals(object obj){
            // Objects of any other type return false before the typed overload runs.
            return global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<MCSeq<T>>(obj) && this.Equals((MCSeq<T>)obj);
        }
        [global::System.Runtime.CompilerServices.SpecialName()]
        [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")][global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(MCSeq<>.SingleDebugView))][global::System.Serializable]
        public class SingleValue : MCSeq<T>{
            /// <summary>
            /// Set once in the constructor and hidden from the debugger, which shows it through
            /// SingleDebugView instead.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]internal readonly T item;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]public SingleValue(T item){
                this.item = item;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()][global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            public T Item{
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]get{
                    return this.item;
                }
            }
        }
        [global::System.Runtime.CompilerServices.SpecialName()]
        [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")][global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(MCSeq<>.SequenceDebugView))][global::System.Serializable]
        public class SequenceValue : MCSeq<T>{
            /// <summary>
            /// Holds the caller's sequence reference without copying, so later changes to a mutable
            /// source show through Item, SqValue, ToString and equality.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]internal readonly IEnumerable<T> item;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]public SequenceValue(IEnumerable<T> item){
                this.item = item;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()][global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            public IEnumerable<T> Item{
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]get{
                    return this.item;
                }
            }
        }
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal class SingleDebugView{
            /// <summary>
            /// Debugger proxy that exposes the wrapped single item as Item.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]internal MCSeq<T>.SingleValue _obj;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]public SingleDebugView(MCSeq<T>.SingleValue obj){
                this._obj = obj;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()][global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            public T Item{
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]get{
                    return this._obj.item;
                }
            }
        }
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal class SequenceDebugView{
            /// <summary>
            /// Debugger proxy that exposes the wrapped sequence as Item.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]internal MCSeq<T>.SequenceValue _obj;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]public SequenceDebugView(MCSeq<T>.SequenceValue obj){
                this._obj = obj;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()][global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            public IEnumerable<T> Item{
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]get{
                    return this._obj.item;
                }
            }
        }
    }
}
