/*
 * Gives the MailChimp types XML reading for values that may be either one item or a list, plus
 * list and string-keyed dictionary wrappers with their own serialization names. VarList reads an
 * element's type attribute to decide whether its content becomes an MCSeq single value or sequence
 * value, and stores the result for Value and ToString. MCList and MVList differ only in the item
 * element name a DataContractSerializer uses for them. MCDict maps each child element's name to a
 * dictionary key when reading, and each key back to an element name when writing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using Microsoft.FSharp.Linq;
using MailChimp;
using MailChimp.Types;

namespace MailChimp.Types{
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.ClassAttribute()][global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]public class VarList<T,V> :  global::System.Xml.Serialization.IXmlSerializable where V : global::System.Collections.Generic.IEnumerable<T>{
        /// <summary>
        /// Null until an element is read and after an empty element; otherwise a SingleValue or
        /// SequenceValue chosen by ReadXml.
        /// </summary>
        internal MCSeq<T> content;
        public MCSeq<T> Value{
            get{
                return this.content;
            }
            internal set{
                this.content = value;
            }
        }
        /// <summary>
        /// Returns an empty string when no value is held, so an unread or empty element prints as
        /// nothing instead of throwing; otherwise it formats with the invariant culture if the
        /// value is IFormattable.
        /// </summary>
        public override string ToString(){
            MCSeq<T> obj = this.Value;if (obj!=null)
            {global::System.IFormattable _IFormattable;if ((_IFormattable=(obj as global::System.IFormattable))!=null)
            { return _IFormattable.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture);}else {
                    return obj.ToString();
                }
            }return "";
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()][global::System.Diagnostics.DebuggerStepThroughAttribute()]global::System.Xml.Schema.XmlSchema global::System.Xml.Serialization.IXmlSerializable.GetSchema(){
            return null;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()][global::System.Diagnostics.DebuggerStepThroughAttribute()]void global::System.Xml.Serialization.IXmlSerializable.WriteXml(global::System.Xml.XmlWriter xw){
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()][global::System.Diagnostics.DebuggerStepThroughAttribute()]void global::System.Xml.Serialization.IXmlSerializable.ReadXml(global::System.Xml.XmlReader xr){
            // For an empty element such as <tags/>, Read moves the reader past it before
            // returning, and content stays null.
            xr.MoveToContent();if (xr.IsEmptyElement)
            {
                this.content = null;xr.Read();return;
            }string typeAttribute = xr.GetAttribute("type");string typeName;if (string.Equals(typeAttribute, null))
            {
                typeName = "";
            }else {
                typeName = typeAttribute;
            }
            // A missing type attribute becomes an empty name and falls to the single-value branch;
            // the name is lowercased first, so type="Array" and type="array" both select the
            // sequence branch.
            if (string.Equals(typeName.ToLower(), "array"))
            {
                // V is deserialized as a whole and stored as is inside a SequenceValue; the
                // constraint V : IEnumerable<T> is what makes this cast valid.
                this.content = new MCSeq<T>.SequenceValue((IEnumerable<T>)(Common.deserializeXml<V>(xr)));return;
            }else {
                // Any other type value deserializes the element content as one T.
                this.content = new MCSeq<T>.SingleValue(Common.deserializeXml<T>(xr));return;
            }
        }
    }


    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.ClassAttribute()][global::System.Runtime.Serialization.CollectionDataContractAttribute(Namespace = "", ItemName = "struct")][global::Microsoft.FSharp.Core.AllowNullLiteralAttribute()][global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]public  partial class MCList<T> : global::System.Collections.Generic.List<T>{
        /// <summary>
        /// Copies the items into a new list whose items a DataContractSerializer names struct.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()][global::System.Diagnostics.DebuggerStepThroughAttribute()]public static MCList<T> ofSeq(IEnumerable<T> xs){
            return new MCList<T>(xs);
        }
    }
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.ClassAttribute()][global::System.Runtime.Serialization.CollectionDataContractAttribute(Namespace = "", ItemName = "value")][global::Microsoft.FSharp.Core.AllowNullLiteralAttribute()][global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]public  partial class MVList<T> : global::System.Collections.Generic.List<T>{
        /// <summary>
        /// Same as MCList.ofSeq, but a DataContractSerializer names the items value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()][global::System.Diagnostics.DebuggerStepThroughAttribute()]public static MVList<T> ofSeq(IEnumerable<T> xs){
            return new MVList<T>(xs);
        }
    }
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.ClassAttribute()][global::Microsoft.FSharp.Core.AllowNullLiteralAttribute()][global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]public  partial class MCDict<T> : global::System.Collections.Generic.Dictionary<string,T>, global::System.Xml.Serialization.IXmlSerializable{
        /// <summary>
        /// Builds an F# read-only dictionary from the key/value pairs first, then copies it into
        /// this mutable Dictionary.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()][global::System.Diagnostics.DebuggerStepThroughAttribute()]public static MCDict<T> ofSeq(IEnumerable<Tuple<string,T>> xs){
            return new MCDict<T>(ExtraTopLevelOperators.CreateDictionary<string,T>(xs));
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()][global::System.Diagnostics.DebuggerStepThroughAttribute()]global::System.Xml.Schema.XmlSchema global::System.Xml.Serialization.IXmlSerializable.GetSchema(){
            return null;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()][global::System.Diagnostics.DebuggerStepThroughAttribute()]void global::System.Xml.Serialization.IXmlSerializable.WriteXml(global::System.Xml.XmlWriter xw){
            // The caller writes the wrapper element; each entry becomes a child element whose name
            // is its key and whose content is the value written by a serializer built for T, so
            // there is no separate key attribute.
            DataContractSerializer dataContractSerializer = new DataContractSerializer(typeof(T));Enumerator enumerator = this.GetEnumerator();
            try {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<string,T> keyValuePair = (KeyValuePair<string,T>)(enumerator.Current);xw.WriteStartElement(keyValuePair.Key);dataContractSerializer.WriteObjectContent(xw, keyValuePair.Value);xw.WriteEndElement();
                }
            }finally {enumerator.Dispose();}
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()][global::System.Diagnostics.DebuggerStepThroughAttribute()]void global::System.Xml.Serialization.IXmlSerializable.ReadXml(global::System.Xml.XmlReader xr){
            // IsEmptyElement is captured before Read because Read moves off the start tag; for an
            // empty wrapper that first Read already consumes it and the loop is skipped.
            xr.MoveToContent();bool isEmpty = xr.IsEmptyElement;bool reading = xr.Read() && !isEmpty;
            while (reading)
            {
                if (xr.NodeType == XmlNodeType.Element)
                {
                    // The child's local name becomes the key, so its namespace is dropped, and
                    // Dictionary.Add throws on a repeated child name. deserializeXml has to move
                    // the reader past the child, or the loop would meet the same element again.
                    this.Add(xr.LocalName, Common.deserializeXml<T>(xr));
                }else if (xr.NodeType == XmlNodeType.EndElement) {
                    // The wrapper's end tag ends the loop; content after it is left to the caller.
                    xr.Read();reading = false;
                }else {
                    // Skips text and whitespace.
                    reading = xr.Read();
                }
            }
        }
    }
}
