using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Microsoft.FSharp.Core;

namespace MailChimp.Types
{
  /// <summary>
  /// A value that renders itself for the request input.
  /// </summary>
  public interface IValue
  {
    object Value { get; }
  }

  /// <summary>
  /// An option object that turns itself into request input.
  /// </summary>
  public interface IInput
  {
    Input ToInput();
  }

  /// <summary>
  /// One node of the request input: a leaf holds its text in Value; a struct or an array holds its
  /// named (or indexed) children in Items.
  /// </summary>
  [Serializable]
  public sealed class Input
  {
    internal readonly string value;
    internal readonly List<KeyValuePair<string, Input>> items;

    internal Input(string value)
    {
      this.value = value;
    }

    internal Input(List<KeyValuePair<string, Input>> items)
    {
      this.items = items;
    }

    /// <summary>
    /// The text of a leaf; null for a struct or an array.
    /// </summary>
    public string Value
    {
      get { return value; }
    }

    /// <summary>
    /// The children of a struct or an array in order; null for a leaf.
    /// </summary>
    public IList<KeyValuePair<string, Input>> Items
    {
      get { return items; }
    }
  }

  /// <summary>
  /// An optional input value. A null Opt means "not set", so the field is left out of the request.
  /// </summary>
  [Serializable]
  public class Opt<T> : IValue
  {
    internal readonly T item;

    public Opt(T item)
    {
      this.item = item;
    }

    object IValue.Value
    {
      get { return item; }
    }
  }

  /// <summary>
  /// Builds request input from the DataMember fields and properties of an option object.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class InputHelper
  {
    internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

    /// <summary>
    /// Members are read from the object's own runtime type, so a derived option class keeps its
    /// members when built through its base. Null members (unset Opt, null string) are left out.
    /// </summary>
    public static Input build<T>(T x)
    {
      var items = new List<KeyValuePair<string, Input>>();
      const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
      var members = x.GetType().GetMembers(flags).Where(m => m is FieldInfo || m is PropertyInfo);
      foreach (var m in members)
      {
        var dm = (DataMemberAttribute)Attribute.GetCustomAttribute(m, typeof(DataMemberAttribute));
        if (dm == null) continue;
        object v = m is FieldInfo ? ((FieldInfo)m).GetValue(x) : ((PropertyInfo)m).GetValue(x, null);
        Input input = toInput(v);
        if (input != null)
          items.Add(new KeyValuePair<string, Input>(dm.Name ?? m.Name, input));
      }
      return new Input(items);
    }

    internal static Input toInput(object v)
    {
      if (v == null) return null;
      var input = v as IInput;
      if (input != null) return input.ToInput();
      var value = v as IValue;
      if (value != null) return toInput(value.Value);
      if (v is string) return new Input((string)v);
      if (v is bool) return new Input((bool)v ? "true" : "false");
      if (v is Enum) return new Input(enumText(v));
      if (v is DateTime) return new Input(((DateTime)v).ToString(DateFormat, CultureInfo.InvariantCulture));
      var dict = v as IDictionary;
      if (dict != null)
      {
        var entries = new List<KeyValuePair<string, Input>>();
        foreach (DictionaryEntry e in dict)
        {
          Input child = toInput(e.Value);
          if (child != null)
            entries.Add(new KeyValuePair<string, Input>(Convert.ToString(e.Key, CultureInfo.InvariantCulture), child));
        }
        return new Input(entries);
      }
      var seq = v as IEnumerable;
      if (seq != null)
      {
        var entries = new List<KeyValuePair<string, Input>>();
        int i = 0;
        foreach (object o in seq)
        {
          Input child = toInput(o);
          if (child != null)
            entries.Add(new KeyValuePair<string, Input>(i.ToString(CultureInfo.InvariantCulture), child));
          i++;
        }
        return new Input(entries);
      }
      return new Input(format(v));
    }

    /// <summary>
    /// An enum goes out as its EnumMember value (the service's spelling), else as its name.
    /// </summary>
    static string enumText(object v)
    {
      string name = v.ToString();
      FieldInfo f = v.GetType().GetField(name);
      var em = f == null ? null : (EnumMemberAttribute)Attribute.GetCustomAttribute(f, typeof(EnumMemberAttribute));
      return em != null && em.Value != null ? em.Value : name;
    }

    static string format(object v)
    {
      var f = v as IFormattable;
      return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : v.ToString();
    }

    /// <summary>
    /// Joins the items, each formatted with the invariant culture, with sep between them.
    /// </summary>
    public static string joinSeq<T>(string sep, IEnumerable<T> xs)
    {
      return string.Join(sep, xs.Select(x => x == null ? "" : format(x)));
    }
  }

  [CompilationMapping(SourceConstructFlags.Module)]
  public static class Common
  {
    /// <summary>
    /// Reads one element with the data contract serializer. The whole element, end tag included,
    /// is consumed; the element's own name is not checked. The serializer only takes members in
    /// its own (ordinal name) order and skips the rest, while replies list them in the service's
    /// order, so child elements are put in name order first (stable, so list items keep theirs).
    /// </summary>
    public static T deserializeXml<T>(XmlReader xr)
    {
      xr.MoveToContent();
      var element = (XElement)XNode.ReadFrom(xr);
      sortMembers(element);
      var serializer = new DataContractSerializer(typeof(T));
      using (var reader = element.CreateReader())
        return (T)serializer.ReadObject(reader, false);
    }

    static void sortMembers(XElement e)
    {
      var children = e.Elements().ToList();
      if (children.Count == 0) return;
      foreach (var c in children)
        sortMembers(c);
      e.ReplaceNodes(children.OrderBy(c => c.Name.LocalName, StringComparer.Ordinal).ToList());
    }

    /// <summary>
    /// ISO weekday number: Monday 1 .. Sunday 7.
    /// </summary>
    public static int isoWeekDay(DayOfWeek d)
    {
      return d == DayOfWeek.Sunday ? 7 : (int)d;
    }
  }

  [CompilationMapping(SourceConstructFlags.Module)]
  [CompilationRepresentation(CompilationRepresentationFlags.ModuleSuffix)]
  public static class MCSeqModule
  {
    /// <summary>
    /// Splits comma-separated text: one part gives a single value, more give a sequence. Parts
    /// are trimmed and converted to T with the invariant culture.
    /// </summary>
    public static MCSeq<T> parse<T>(string x)
    {
      var parts = x.Split(',').Select(s => (T)Convert.ChangeType(s.Trim(), typeof(T), CultureInfo.InvariantCulture)).ToList();
      if (parts.Count == 1)
        return MCSeq<T>.Create(parts[0]);
      return MCSeq<T>.Create((IEnumerable<T>)parts);
    }
  }

  /// <summary>
  /// A date and time read from the reply's text ("yyyy-MM-dd HH:mm:ss", GMT). An empty element
  /// gives no value, which sorts before every date.
  /// </summary>
  [Serializable]
  public struct MCDateTime : IXmlSerializable, IEquatable<MCDateTime>, IStructuralEquatable, IComparable<MCDateTime>, IComparable, IStructuralComparable
  {
    internal DateTime? item;

    public MCDateTime(DateTime value)
    {
      item = value;
    }

    /// <summary>
    /// The date, or null when the reply held none.
    /// </summary>
    public DateTime? Value
    {
      get { return item; }
    }

    public override string ToString()
    {
      return item.HasValue ? item.Value.ToString(InputHelper.DateFormat, CultureInfo.InvariantCulture) : "";
    }

    XmlSchema IXmlSerializable.GetSchema()
    {
      return null;
    }

    void IXmlSerializable.ReadXml(XmlReader xr)
    {
      string text = xr.ReadElementContentAsString();
      item = string.IsNullOrWhiteSpace(text)
        ? (DateTime?)null
        : DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
    }

    void IXmlSerializable.WriteXml(XmlWriter xw)
    {
      xw.WriteString(ToString());
    }

    public bool Equals(MCDateTime obj)
    {
      return Nullable.Equals(item, obj.item);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      return obj is MCDateTime && Equals((MCDateTime)obj);
    }

    public override bool Equals(object obj)
    {
      return obj is MCDateTime && Equals((MCDateTime)obj);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      return item.GetHashCode();
    }

    public override int GetHashCode()
    {
      return item.GetHashCode();
    }

    public int CompareTo(MCDateTime obj)
    {
      return Nullable.Compare(item, obj.item);
    }

    public int CompareTo(object obj)
    {
      return CompareTo((MCDateTime)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      return CompareTo((MCDateTime)obj);
    }
  }

  /// <summary>
  /// A flag read from the reply's text: "1" or "true" (any case) is true; "0", "false" and an empty
  /// element are false. False sorts before true.
  /// </summary>
  [Serializable]
  public struct MCBool : IXmlSerializable, IEquatable<MCBool>, IStructuralEquatable, IComparable<MCBool>, IComparable, IStructuralComparable
  {
    internal bool item;

    public MCBool(bool value)
    {
      item = value;
    }

    public bool Value
    {
      get { return item; }
    }

    public override string ToString()
    {
      return item ? "true" : "false";
    }

    XmlSchema IXmlSerializable.GetSchema()
    {
      return null;
    }

    void IXmlSerializable.ReadXml(XmlReader xr)
    {
      string text = xr.ReadElementContentAsString().Trim();
      item = text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
    }

    void IXmlSerializable.WriteXml(XmlWriter xw)
    {
      xw.WriteString(ToString());
    }

    public bool Equals(MCBool obj)
    {
      return item == obj.item;
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      return obj is MCBool && Equals((MCBool)obj);
    }

    public override bool Equals(object obj)
    {
      return obj is MCBool && Equals((MCBool)obj);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      return item ? 1 : 0;
    }

    public override int GetHashCode()
    {
      return item ? 1 : 0;
    }

    public int CompareTo(MCBool obj)
    {
      return item.CompareTo(obj.item);
    }

    public int CompareTo(object obj)
    {
      return CompareTo((MCBool)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      return CompareTo((MCBool)obj);
    }
  }

  /// <summary>
  /// A reply value that may be missing: an empty element gives no value (HasValue false).
  /// </summary>
  [Serializable]
  public struct MCNull<T> : IXmlSerializable, IEquatable<MCNull<T>>, IStructuralEquatable
  {
    internal bool hasValue;
    internal T item;

    public MCNull(T value)
    {
      hasValue = true;
      item = value;
    }

    public bool HasValue
    {
      get { return hasValue; }
    }

    /// <summary>
    /// Throws InvalidOperationException when there is no value.
    /// </summary>
    public T Value
    {
      get
      {
        if (!hasValue)
          throw new InvalidOperationException("MCNull has no value.");
        return item;
      }
    }

    XmlSchema IXmlSerializable.GetSchema()
    {
      return null;
    }

    void IXmlSerializable.ReadXml(XmlReader xr)
    {
      xr.MoveToContent();
      if (xr.IsEmptyElement)
      {
        hasValue = false;
        item = default(T);
        xr.Read();
        return;
      }
      item = Common.deserializeXml<T>(xr);
      hasValue = true;
    }

    void IXmlSerializable.WriteXml(XmlWriter xw)
    {
      if (hasValue)
        new DataContractSerializer(typeof(T)).WriteObjectContent(xw, item);
    }

    public bool Equals(MCNull<T> obj)
    {
      return hasValue == obj.hasValue && (!hasValue || LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<T>(item, obj.item));
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (!(obj is MCNull<T>)) return false;
      var other = (MCNull<T>)obj;
      return hasValue == other.hasValue && (!hasValue || LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<T>(comp, item, other.item));
    }

    public override bool Equals(object obj)
    {
      return obj is MCNull<T> && Equals((MCNull<T>)obj);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      return hasValue ? LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<T>(comp, item) : 0;
    }

    public override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
  }

  public partial class MCList<T>
  {
    public MCList() { }
    public MCList(IEnumerable<T> xs) : base(xs) { }
  }

  public partial class MVList<T>
  {
    public MVList() { }
    public MVList(IEnumerable<T> xs) : base(xs) { }
  }

  public partial class MCDict<T>
  {
    public MCDict() { }
    public MCDict(IDictionary<string, T> xs) : base(xs) { }
  }
  /// <summary>
  /// One failed address in a batch reply: the address and the service's error message.
  /// </summary>
  [Serializable]
  [DataContract(Namespace = "")]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class EmailError : IEquatable<EmailError>, IStructuralEquatable
  {
    [DataMember(Name = "email")]
    internal string EmailValue;
    [DataMember(Name = "error")]
    internal string ErrorValue;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Email
    {
      get { return EmailValue; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Error
    {
      get { return ErrorValue; }
    }

    public EmailError(string email, string error)
    {
      EmailValue = email;
      ErrorValue = error;
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      int h = 0;
      h = -1640531527 + ((ErrorValue != null ? ErrorValue.GetHashCode() : 0) + ((h << 6) + (h >> 2)));
      h = -1640531527 + ((EmailValue != null ? EmailValue.GetHashCode() : 0) + ((h << 6) + (h >> 2)));
      return h;
    }

    public override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      return Equals(obj as EmailError);
    }

    public bool Equals(EmailError obj)
    {
      return obj != null && string.Equals(EmailValue, obj.EmailValue) && string.Equals(ErrorValue, obj.ErrorValue);
    }

    public override bool Equals(object obj)
    {
      return Equals(obj as EmailError);
    }
  }
}
