/*
 * Defines immutable records for MailChimp campaign statistics: click locations, click totals,
 * referrers, EepUrl summaries and per-domain delivery figures. Where the record carries DataMember
 * attributes, a DataContract serializer fills its internal fields under the snake_case names given
 * there, and read-only properties expose them. EepUrlStats holds a Clicks record and a list of
 * Referrer records, and Clicks holds a list of ClickLocation records. Equality and hashing walk
 * down through these nested records, passing the IEqualityComparer along in the structural
 * overloads. ClickLocation, Referrer and EmailDomainPerformance also define an ordering that
 * compares fields one after another and stops at the first field that differs.
 */
using System;
using System.Diagnostics;
using System.Dynamic;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using Microsoft.FSharp.Core;
using MailChimp;
using MailChimp.Types;


namespace MailChimp.Types
{
  using HashCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;
  using Seq = Microsoft.FSharp.Collections.SeqModule;
  public static partial class Campaign
  {
    public static partial class Stats
    {
      public sealed partial class ClickLocation : IEquatable<ClickLocation>, System.Collections.IStructuralEquatable, IComparable<ClickLocation>, IComparable,  System.Collections.IStructuralComparable
      {
        /// <summary>
        /// ClickLocation exposes its stored values through read-only properties. The
        /// CompilationMapping index marks Region as record field 1 and Clicks as field 2, which
        /// matches the order the constructor takes its arguments.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Region
        {
          get
          {
            return this.RegionName;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int Clicks
        {
          get
          {
            return this.ClickTotal;
          }
        }
        /// <summary>
        /// Stores the three arguments exactly as given with no validation. A null country or region
        /// is allowed: ordering, equality and hashing below each handle a null string without
        /// throwing.
        /// </summary>
        public ClickLocation(string country, string region, int clicks)
        {
          this.CountryName = country;
          this.RegionName = region;
          this.ClickTotal = clicks;
        }
        /// <summary>
        /// Orders two locations by country, then region, then click count, and returns at the first
        /// field that differs. Example: ("US","CA",9) against ("US","NY",1) has equal countries,
        /// and "CA" sorts before "NY" ordinally, so the result is negative even though 9 is more
        /// than 1. Any non-null location sorts after null.
        /// </summary>
        public int CompareTo(ClickLocation obj)
        {
          if (this != null)
          {
            if (obj != null)
            {
              int index61;
              // The loop runs the steps in order: step 0 compares country, step 1 compares region,
              // and the default step compares clicks and always returns. Steps 0 and 1 fall
              // through to the next step only when their strings compare equal.
              for (index61 = 0; index61 != 3; ++index61)
              {
                switch (index61)
                {
                  case 0:
                    {
                      int comparison60;
                      // string.CompareOrdinal compares character codes, so it ignores culture and
                      // is case-sensitive. It can return any negative or positive number rather
                      // than exactly -1 or 1, so callers should test only the sign. A null string
                      // sorts before every non-null string.
                      comparison60 = string.CompareOrdinal(this.CountryName, obj.CountryName);
                      if (comparison60 < 0)
                      {
                        return comparison60;
                      };
                      if (comparison60 > 0)
                      {
                        return comparison60;
                      };
                      break;
                    }
                  case 1:
                    {
                      int comparison59;
                      comparison59 = string.CompareOrdinal(this.RegionName, obj.RegionName);
                      if (comparison59 < 0)
                      {
                        return comparison59;
                      };
                      if (comparison59 > 0)
                      {
                        return comparison59;
                      };
                      break;
                    }
                  default:
                    {
                      int index62;
                      index62 = this.ClickTotal;
                      int index63;
                      index63 = obj.ClickTotal;
                      // The click counts are compared with < and > instead of by subtraction, so
                      // extreme values such as int.MinValue cannot overflow into a result with the
                      // wrong sign. Example: 3 against 7 gives -1, and 7 against 7 gives 0.
                      if (index62 < index63)
                      {
                        return -1;
                      }
                      else
                      {
                        return ((index62 > index63) ? 1 : 0);
                      };
                    }
                };
              };
              return 0;
            }
            else
            {
              // A non-null instance compared with a null argument sorts after it.
              return 1;
            };
          }
          else
          {
            if (obj != null)
            {
              return -1;
            }
            else
            {
              return 0;
            };
          };
        }
        /// <summary>
        /// The cast throws InvalidCastException when obj is not a ClickLocation. A null obj casts
        /// to null and reaches the typed overload, which returns 1.
        /// </summary>
        public int CompareTo(object obj)
        {
          return this.CompareTo((ClickLocation)obj);
        }
        /// <summary>
        /// Uses the same country, region, clicks order as the typed overload, written as
        /// straight-line code instead of a loop. The comp argument is never consulted, so any
        /// comparer gives the same result.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
          ClickLocation other = (ClickLocation)obj;
          if (this != null)
          {
            if (other != null)
            {
              int comparison;
              comparison = string.CompareOrdinal(this.CountryName, other.CountryName);
              if (comparison < 0)
              {
                return comparison;
              };
              if (comparison > 0)
              {
                return comparison;
              };
              comparison = string.CompareOrdinal(this.RegionName, other.RegionName);
              if (comparison < 0)
              {
                return comparison;
              };
              if (comparison > 0)
              {
                return comparison;
              };
              int ownClicks;
              ownClicks = this.ClickTotal;
              int otherClicks;
              otherClicks = other.ClickTotal;
              if (ownClicks < otherClicks)
              {
                return -1;
              }
              else
              {
                return ((ownClicks > otherClicks) ? 1 : 0);
              };
            }
            else
            {
              return 1;
            };
          }
          else
          {
            if (other != null)
            {
              return -1;
            }
            else
            {
              return 0;
            };
          };
        }
        /// <summary>
        /// Mixes the fields in reverse declaration order: clicks, then region, then country. Each
        /// step adds the constant, the field's hash, and the running value shifted left by 6 plus
        /// the running value shifted right by 2. A null string contributes 0. Strings use their own
        /// GetHashCode, so comp does not affect the result.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
          string _arg1;
          int _result1;
          if (this != null)
          {
            int combinedHash;
            combinedHash = 0;
            // Worked first step: combinedHash starts at 0, both shift terms are 0, and with
            // ClickTotal 5 the value becomes -1640531527 + 5 = -1640531522. That value then feeds
            // the shifts in the region step.
            combinedHash = -1640531527 + (this.ClickTotal + ((combinedHash << 6) + (combinedHash >> 2)));
            _arg1 = this.RegionName;
            combinedHash = -1640531527 + (((_arg1 != null) ? _arg1.GetHashCode() : 0) + ((combinedHash << 6) + (combinedHash >> 2)));
            _arg1 = this.CountryName;
            combinedHash = -1640531527 + (((_arg1 != null) ? _arg1.GetHashCode() : 0) + ((combinedHash << 6) + (combinedHash >> 2)));
            _result1 = combinedHash;
          }
          else
          {
            _result1 = 0;
          };
          return _result1;
        }
        /// <summary>
        /// Passes F#'s generic equality comparer to the structural overload. Because comp is not
        /// used for these fields, both hash entry points return the same number for a given
        /// instance.
        /// </summary>
        public sealed override int GetHashCode()
        {
          return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Returns false for null or for any object that is not a ClickLocation. Otherwise it
        /// checks country, region and click count, stopping at the first mismatch. The static
        /// string.Equals is ordinal and treats two null strings as equal.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
          if (this != null)
          {
            ClickLocation obj1 = obj as ClickLocation; if (obj1 != null)
            {
              if (string.Equals(this.CountryName, obj1.CountryName))
              {
                if (string.Equals(this.RegionName, obj1.RegionName))
                {
                  return this.ClickTotal == obj1.ClickTotal;
                }
                else
                {
                  return false;
                };
              }
              else
              {
                return false;
              };
            }
            else
            {
              return false;
            };
          }
          else
          {
            return obj == null;
          };
        }
        /// <summary>
        /// Runs the same three checks as the structural overload. A null argument gives false.
        /// </summary>
        public bool Equals(ClickLocation obj)
        {
          if (this != null)
          {
            if (obj != null)
            {
              if (string.Equals(this.CountryName, obj.CountryName))
              {
                if (string.Equals(this.RegionName, obj.RegionName))
                {
                  return this.ClickTotal == obj.ClickTotal;
                }
                else
                {
                  return false;
                };
              }
              else
              {
                return false;
              };
            }
            else
            {
              return false;
            };
          }
          else
          {
            return obj == null;
          };
        }
        /// <summary>
        /// The as-cast turns null or another type into false. Any other value goes on to the typed
        /// Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
          ClickLocation value9; value9 = obj as ClickLocation; if (value9 != null)
          {
            return this.Equals(value9);
          }
          else
          {
            return false;
          };
        }
      }
      /// <summary>
      /// Record for the click summary of an EepUrl. The DataMember names map each serialized key to
      /// an internal field. DebuggerBrowsable Never hides these backing fields in the debugger, so
      /// only the properties appear there.
      /// </summary>
      [Serializable]
      [CompilationMapping(SourceConstructFlags.RecordType)]
      [DataContract(Namespace = "")]
      public sealed class Clicks : IEquatable<Clicks>, System.Collections.IStructuralEquatable
      {
        /// <summary>
        /// Total number of clicks, serialized under "clicks" and exposed as ClickCount.
        /// </summary>
        [DataMember(Name = "clicks")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int TotalClicks;
        /// <summary>
        /// Time of the first click, stored as MCDateTime under "first_click".
        /// </summary>
        [DataMember(Name = "first_click")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal MCDateTime FirstClickTime;
        /// <summary>
        /// Time of the last click, stored as MCDateTime under "last_click".
        /// </summary>
        [DataMember(Name = "last_click")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal MCDateTime LastClickTime;
        /// <summary>
        /// Per-location click breakdown, serialized under "locations". Equality and hashing of the
        /// whole record include this list.
        /// </summary>
        [DataMember(Name = "locations")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal MCList<ClickLocation> ClickLocationList;
        /// <summary>
        /// Properties are read-only, so after construction the only way to change a value is
        /// through the internal fields. CompilationMapping indexes 0 to 3 give the record field
        /// order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int ClickCount
        {
          get
          {
            return this.TotalClicks;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public MCDateTime FirstClick
        {
          get
          {
            return this.FirstClickTime;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public MCDateTime LastClick
        {
          get
          {
            return this.LastClickTime;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public MCList<ClickLocation> Locations
        {
          get
          {
            return this.ClickLocationList;
          }
        }
        /// <summary>
        /// Takes the four values in record field order and assigns them without checks.
        /// </summary>
        public Clicks(int clicks, MCDateTime firstClick, MCDateTime lastClick, MCList<ClickLocation> locations)
        {
          this.TotalClicks = clicks;
          this.FirstClickTime = firstClick;
          this.LastClickTime = lastClick;
          this.ClickLocationList = locations;
        }
        /// <summary>
        /// Hashes the location list first, then the last and first click times through their
        /// GetHashCode(comp), then the total. The same shift-and-add mixing is used as in
        /// ClickLocation. The list goes through F#'s generic hashing with comp, so the result
        /// depends on comp.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
          MCDateTime _arg1;
          MCDateTime _arg2;
          int _result1;
          if (this != null)
          {
            int combinedHash1;
            combinedHash1 = 0;
            combinedHash1 = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<MCList<ClickLocation>>(comp, this.ClickLocationList) + ((combinedHash1 << 6) + (combinedHash1 >> 2)));
            _arg1 = this.LastClickTime;
            combinedHash1 = -1640531527 + ((_arg1.GetHashCode(comp)) + ((combinedHash1 << 6) + (combinedHash1 >> 2)));
            _arg2 = this.FirstClickTime;
            combinedHash1 = -1640531527 + ((_arg2.GetHashCode(comp)) + ((combinedHash1 << 6) + (combinedHash1 >> 2)));
            combinedHash1 = -1640531527 + (this.TotalClicks + ((combinedHash1 << 6) + (combinedHash1 >> 2)));
            _result1 = combinedHash1;
          }
          else
          {
            _result1 = 0;
          };
          return _result1;
        }
        public sealed override int GetHashCode()
        {
          return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Compares the cheap integer total first. Then it compares both click times through their
        /// comparer-aware Equals, and finally the location list through F#'s generic equality with
        /// comp. It returns false at the first mismatch, or when obj is not a Clicks instance.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
          if (this != null)
          {
            Clicks obj5 = obj as Clicks; if (obj5 != null)
            {
              if (this.TotalClicks == obj5.TotalClicks)
              {
                if (this.FirstClickTime.Equals((object) obj5.FirstClickTime, comp))
                {
                  if (this.LastClickTime.Equals((object) obj5.LastClickTime, comp))
                  {
                    return HashCompare.GenericEqualityWithComparerIntrinsic<MCList<ClickLocation>>(comp, this.ClickLocationList, obj5.ClickLocationList);
                  }
                  else
                  {
                    return false;
                  };
                }
                else
                {
                  return false;
                };
              }
              else
              {
                return false;
              };
            }
            else
            {
              return false;
            };
          }
          else
          {
            return obj == null;
          };
        }
        /// <summary>
        /// Checks the same fields in the same order as the structural overload. Here the times and
        /// the list go through F#'s generic ER equality instead of a caller-supplied comparer.
        /// </summary>
        public bool Equals(Clicks obj)
        {
          if (this != null)
          {
            if (obj != null)
            {
              if (this.TotalClicks == obj.TotalClicks)
              {
                if (HashCompare.GenericEqualityERIntrinsic<MCDateTime>(this.FirstClickTime, obj.FirstClickTime))
                {
                  if (HashCompare.GenericEqualityERIntrinsic<MCDateTime>(this.LastClickTime, obj.LastClickTime))
                  {
                    return HashCompare.GenericEqualityERIntrinsic<MCList<ClickLocation>>(this.ClickLocationList, obj.ClickLocationList);
                  }
                  else
                  {
                    return false;
                  };
                }
                else
                {
                  return false;
                };
              }
              else
              {
                return false;
              };
            }
            else
            {
              return false;
            };
          }
          else
          {
            return obj == null;
          };
        }
        /// <summary>
        /// Null or a non-Clicks object gives false. Anything else is handed to the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
          Clicks value49; value49 = obj as Clicks; if (value49 != null)
          {
            return this.Equals(value49);
          }
          else
          {
            return false;
          };
        }
      }
      /// <summary>
      /// Record for one referrer of an EepUrl and its clicks. Its fields are serialized under
      /// "referrer", "clicks", "first_click" and "last_click".
      /// </summary>
      [Serializable]
      [CompilationMapping(SourceConstructFlags.RecordType)]
      [DataContract(Namespace = "")]
      public sealed class Referrer : IEquatable<Referrer>, System.Collections.IStructuralEquatable, IComparable<Referrer>, IComparable,  System.Collections.IStructuralComparable
      {
        /// <summary>
        /// The referrer string, exposed as ReferrerName.
        /// </summary>
        [DataMember(Name = "referrer")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string ReferrerValue;
        /// <summary>
        /// Clicks that came through this referrer, exposed as the Clicks property.
        /// </summary>
        [DataMember(Name = "clicks")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int ClickCount;
        [DataMember(Name = "first_click")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal MCDateTime FirstClickTime;
        [DataMember(Name = "last_click")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal MCDateTime LastClickTime;
        /// <summary>
        /// Read-only accessors. CompilationMapping indexes 0 to 3 give the record field order,
        /// which the constructor's argument order follows.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string ReferrerName
        {
          get
          {
            return this.ReferrerValue;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int Clicks
        {
          get
          {
            return this.ClickCount;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public MCDateTime FirstClick
        {
          get
          {
            return this.FirstClickTime;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public MCDateTime LastClick
        {
          get
          {
            return this.LastClickTime;
          }
        }
        /// <summary>
        /// Stores the four values as given, with no checks.
        /// </summary>
        public Referrer(string referrer, int clicks, MCDateTime firstClick, MCDateTime lastClick)
        {
          this.ReferrerValue = referrer;
          this.ClickCount = clicks;
          this.FirstClickTime = firstClick;
          this.LastClickTime = lastClick;
        }
        /// <summary>
        /// This method handles the null cases itself: a non-null instance sorts after null, and two
        /// nulls compare equal. When both operands are present, it passes them with a null third
        /// argument to Campaign.Stats.sx and returns that result unchanged.
        /// </summary>
        public int CompareTo(Referrer obj)
        {
          if (this != null)
          {
            if (obj != null)
            {
              return Campaign.Stats.sx(this, obj, null);
            }
            else
            {
              return 1;
            };
          }
          else
          {
            if (obj != null)
            {
              return -1;
            }
            else
            {
              return 0;
            };
          };
        }
        /// <summary>
        /// The cast throws InvalidCastException for a non-Referrer object. A null obj reaches the
        /// typed overload and gives 1.
        /// </summary>
        public int CompareTo(object obj)
        {
          return this.CompareTo((Referrer)obj);
        }
        /// <summary>
        /// The cast runs before anything else, so a wrong type throws even on this path. When the
        /// instance is present, it hands comp, itself, the raw obj and the cast value to
        /// Campaign.Stats.sy and returns that result.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
          Referrer _arg1 = (Referrer)obj;
          if (this != null)
          {
            return Campaign.Stats.sy(comp, this, obj, _arg1, null);
          }
          else
          {
            if (_arg1 != null)
            {
              return -1;
            }
            else
            {
              return 0;
            };
          };
        }
        /// <summary>
        /// Mixes the fields in reverse order: last click, first click, click count, then referrer
        /// string. A null referrer contributes 0. Comp reaches only the two MCDateTime hashes.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
          MCDateTime _arg1;
          string _arg2;
          int _result1;
          if (this != null)
          {
            int combinedHash2;
            combinedHash2 = 0;
            _arg1 = this.LastClickTime;
            combinedHash2 = -1640531527 + ((_arg1.GetHashCode(comp)) + ((combinedHash2 << 6) + (combinedHash2 >> 2)));
            _arg1 = this.FirstClickTime;
            combinedHash2 = -1640531527 + ((_arg1.GetHashCode(comp)) + ((combinedHash2 << 6) + (combinedHash2 >> 2)));
            combinedHash2 = -1640531527 + (this.ClickCount + ((combinedHash2 << 6) + (combinedHash2 >> 2)));
            _arg2 = this.ReferrerValue;
            combinedHash2 = -1640531527 + (((_arg2 != null) ? _arg2.GetHashCode() : 0) + ((combinedHash2 << 6) + (combinedHash2 >> 2)));
            _result1 = combinedHash2;
          }
          else
          {
            _result1 = 0;
          };
          return _result1;
        }
        public sealed override int GetHashCode()
        {
          return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Checks the referrer string ordinally, then the click count, then the first and last
        /// click times with comp. It returns false at the first difference, or when obj is not a
        /// Referrer.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
          if (this != null)
          {
            Referrer obj9 = obj as Referrer; if (obj9 != null)
            {
              if (string.Equals(this.ReferrerValue, obj9.ReferrerValue))
              {
                if (this.ClickCount == obj9.ClickCount)
                {
                  if (this.FirstClickTime.Equals((object) obj9.FirstClickTime, comp))
                  {
                    return this.LastClickTime.Equals((object) obj9.LastClickTime, comp);
                  }
                  else
                  {
                    return false;
                  };
                }
                else
                {
                  return false;
                };
              }
              else
              {
                return false;
              };
            }
            else
            {
              return false;
            };
          }
          else
          {
            return obj == null;
          };
        }
        /// <summary>
        /// Checks the same fields in the same order, comparing the click times with F#'s generic ER
        /// equality. A null argument gives false.
        /// </summary>
        public bool Equals(Referrer obj)
        {
          if (this != null)
          {
            if (obj != null)
            {
              if (string.Equals(this.ReferrerValue, obj.ReferrerValue))
              {
                if (this.ClickCount == obj.ClickCount)
                {
                  if (HashCompare.GenericEqualityERIntrinsic<MCDateTime>(this.FirstClickTime, obj.FirstClickTime))
                  {
                    return HashCompare.GenericEqualityERIntrinsic<MCDateTime>(this.LastClickTime, obj.LastClickTime);
                  }
                  else
                  {
                    return false;
                  };
                }
                else
                {
                  return false;
                };
              }
              else
              {
                return false;
              };
            }
            else
            {
              return false;
            };
          }
          else
          {
            return obj == null;
          };
        }
        /// <summary>
        /// The as-cast sends null or another type to false. A Referrer goes on to the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
          Referrer value61; value61 = obj as Referrer; if (value61 != null)
          {
            return this.Equals(value61);
          }
          else
          {
            return false;
          };
        }
      }
      /// <summary>
      /// EepUrl statistics grouping Twitter data, the Clicks record and the Referrer list. Equality
      /// and hashing recurse into each of them, so two instances are equal only when every nested
      /// location and referrer matches.
      /// </summary>
      [Serializable]
      [CompilationMapping(SourceConstructFlags.RecordType)]
      [DataContract(Namespace = "")]
      public sealed class EepUrlStats : IEquatable<EepUrlStats>, System.Collections.IStructuralEquatable
      {
        /// <summary>
        /// Serialized keys are "twitter", "click" (singular) and "referrers". A payload that uses a
        /// different key leaves the matching field at its default.
        /// </summary>
        [DataMember(Name = "twitter")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Twitter TwitterStats;
        [DataMember(Name = "click")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Clicks ClickStats;
        [DataMember(Name = "referrers")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal MCList<Referrer> ReferrerList;
        /// <summary>
        /// Read-only views of the three nested values, in record field order 0 to 2.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Twitter Twitter
        {
          get
          {
            return this.TwitterStats;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Clicks Clicks
        {
          get
          {
            return this.ClickStats;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public MCList<Referrer> Referrers
        {
          get
          {
            return this.ReferrerList;
          }
        }
        /// <summary>
        /// Keeps the three nested values as passed, without checks.
        /// </summary>
        public EepUrlStats(Twitter twitter, Clicks clicks, MCList<Referrer> referrers)
        {
          this.TwitterStats = twitter;
          this.ClickStats = clicks;
          this.ReferrerList = referrers;
        }
        /// <summary>
        /// Mixes the referrer list first, then Clicks, then Twitter. Clicks.GetHashCode(comp)
        /// itself walks the location list, so a change to any click location changes this hash.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
          Twitter _arg1;
          Clicks _arg2;
          int _result1;
          if (this != null)
          {
            int combinedHash3;
            combinedHash3 = 0;
            combinedHash3 = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<MCList<Referrer>>(comp, this.ReferrerList) + ((combinedHash3 << 6) + (combinedHash3 >> 2)));
            _arg2 = this.ClickStats;
            combinedHash3 = -1640531527 + ((_arg2.GetHashCode(comp)) + ((combinedHash3 << 6) + (combinedHash3 >> 2)));
            _arg1 = this.TwitterStats;
            combinedHash3 = -1640531527 + ((_arg1.GetHashCode(comp)) + ((combinedHash3 << 6) + (combinedHash3 >> 2)));
            _result1 = combinedHash3;
          }
          else
          {
            _result1 = 0;
          };
          return _result1;
        }
        public sealed override int GetHashCode()
        {
          return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Passes comp down to Twitter and Clicks, and uses it for the referrer list. The checks
        /// stop at the first nested value that differs.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
          if (this != null)
          {
            EepUrlStats obj13 = obj as EepUrlStats; if (obj13 != null)
            {
              if (this.TwitterStats.Equals((object) obj13.TwitterStats, comp))
              {
                if (this.ClickStats.Equals((object) obj13.ClickStats, comp))
                {
                  return HashCompare.GenericEqualityWithComparerIntrinsic<MCList<Referrer>>(comp, this.ReferrerList, obj13.ReferrerList);
                }
                else
                {
                  return false;
                };
              }
              else
              {
                return false;
              };
            }
            else
            {
              return false;
            };
          }
          else
          {
            return obj == null;
          };
        }
        /// <summary>
        /// Compares Twitter and Clicks through their Equals methods and the referrer list through
        /// F#'s generic ER equality. A null argument gives false.
        /// </summary>
        public bool Equals(EepUrlStats obj)
        {
          if (this != null)
          {
            if (obj != null)
            {
              if (this.TwitterStats.Equals(obj.TwitterStats))
              {
                if (this.ClickStats.Equals(obj.ClickStats))
                {
                  return HashCompare.GenericEqualityERIntrinsic<MCList<Referrer>>(this.ReferrerList, obj.ReferrerList);
                }
                else
                {
                  return false;
                };
              }
              else
              {
                return false;
              };
            }
            else
            {
              return false;
            };
          }
          else
          {
            return obj == null;
          };
        }
        /// <summary>
        /// Returns false for null or a non-EepUrlStats object. Otherwise it defers to the typed
        /// Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
          EepUrlStats value73; value73 = obj as EepUrlStats; if (value73 != null)
          {
            return this.Equals(value73);
          }
          else
          {
            return false;
          };
        }
      }
      [Serializable]
      [CompilationMapping(SourceConstructFlags.RecordType)]
      [DataContract(Namespace = "")]
      public sealed partial class EmailDomainPerformance : IEquatable<EmailDomainPerformance>, System.Collections.IStructuralEquatable, IComparable<EmailDomainPerformance>, IComparable,  System.Collections.IStructuralComparable
      {
        /// <summary>
        /// Delivery figures for one recipient domain. Every figure is an int, including the *_pct
        /// fields, so fractional percentages are not stored.
        /// </summary>
        [DataMember(Name = "domain")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string DomainName;
        [DataMember(Name = "total_sent")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int TotalSentCount;
        [DataMember(Name = "emails")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int EmailCount;
        [DataMember(Name = "bounces")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int BounceCount;
        [DataMember(Name = "opens")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int OpenCount;
        [DataMember(Name = "clicks")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int ClickCountTotal;
        [DataMember(Name = "unsubs")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int UnsubCount;
        [DataMember(Name = "delivered")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int DeliveredCount;
        /// <summary>
        /// The percentage fields mirror the counts above: emails, bounces, opens, clicks, unsubs.
        /// </summary>
        [DataMember(Name = "emails_pct")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int EmailsPercent;
        [DataMember(Name = "bounces_pct")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int BouncesPercent;
        [DataMember(Name = "opens_pct")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int OpensPercent;
        [DataMember(Name = "clicks_pct")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int ClicksPercent;
        [DataMember(Name = "unsubs_pct")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int UnsubsPercent;
        /// <summary>
        /// Thirteen read-only properties follow, indexed 0 to 12 by CompilationMapping in the same
        /// order as the constructor arguments.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Domain
        {
          get
          {
            return this.DomainName;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int TotalSent
        {
          get
          {
            return this.TotalSentCount;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int Emails
        {
          get
          {
            return this.EmailCount;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int Bounces
        {
          get
          {
            return this.BounceCount;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public int Opens
        {
          get
          {
            return this.OpenCount;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public int Clicks
        {
          get
          {
            return this.ClickCountTotal;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public int Unsubs
        {
          get
          {
            return this.UnsubCount;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public int Delivered
        {
          get
          {
            return this.DeliveredCount;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public int EmailsPct
        {
          get
          {
            return this.EmailsPercent;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 9)]
        public int BouncesPct
        {
          get
          {
            return this.BouncesPercent;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 10)]
        public int OpensPct
        {
          get
          {
            return this.OpensPercent;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 11)]
        public int ClicksPct
        {
          get
          {
            return this.ClicksPercent;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 12)]
        public int UnsubsPct
        {
          get
          {
            return this.UnsubsPercent;
          }
        }
        /// <summary>
        /// Twelve of the thirteen arguments are ints, so passing them out of order compiles without
        /// error. Keep the order domain, totalSent, emails, bounces, opens, clicks, unsubs,
        /// delivered, then the five percentages.
        /// </summary>
        public EmailDomainPerformance(string domain, int totalSent, int emails, int bounces, int opens, int clicks, int unsubs, int delivered, int emailsPct, int bouncesPct, int opensPct, int clicksPct, int unsubsPct)
        {
          this.DomainName = domain;
          this.TotalSentCount = totalSent;
          this.EmailCount = emails;
          this.BounceCount = bounces;
          this.OpenCount = opens;
          this.ClickCountTotal = clicks;
          this.UnsubCount = unsubs;
          this.DeliveredCount = delivered;
          this.EmailsPercent = emailsPct;
          this.BouncesPercent = bouncesPct;
          this.OpensPercent = opensPct;
          this.ClicksPercent = clicksPct;
          this.UnsubsPercent = unsubsPct;
        }
        /// <summary>
        /// Orders by domain name (ordinal), then total sent, then email count. When all three are
        /// equal, it hands over to Campaign.Stats.tb for the rest. A non-null instance sorts after
        /// null, and two nulls compare equal.
        /// </summary>
        public int CompareTo(EmailDomainPerformance obj)
        {
          if (this != null)
          {
            if (obj != null)
            {
              int index78;
              // The loop runs steps 0, 1 and 2 and moves on only while they compare equal. Step 3
              // reaches the default branch, which always returns.
              for (index78 = 0; index78 != 4; ++index78)
              {
                switch (index78)
                {
                  case 0:
                    {
                      int comparison77;
                      comparison77 = string.CompareOrdinal(this.DomainName, obj.DomainName);
                      if (comparison77 < 0)
                      {
                        return comparison77;
                      };
                      if (comparison77 > 0)
                      {
                        return comparison77;
                      };
                      break;
                    }
                  case 1:
                    {
                      // Example: with equal domains, TotalSent 100 against 80 sets index80 to 1,
                      // and the method returns 1 without looking at Emails.
                      int i79;
                      int index79;
                      index79 = this.TotalSentCount;
                      i79 = obj.TotalSentCount;
                      int index80;
                      if (index79 < i79)
                      {
                        index80 = -1;
                      }
                      else
                      {
                        index80 = ((index79 > i79) ? 1 : 0);
                      };
                      int comparison78;
                      comparison78 = index80;
                      if (comparison78 < 0)
                      {
                        return comparison78;
                      };
                      if (comparison78 > 0)
                      {
                        return comparison78;
                      };
                      break;
                    }
                  case 2:
                    {
                      int i80;
                      int index81;
                      index81 = this.EmailCount;
                      i80 = obj.EmailCount;
                      int index82;
                      if (index81 < i80)
                      {
                        index82 = -1;
                      }
                      else
                      {
                        index82 = ((index81 > i80) ? 1 : 0);
                      };
                      int comparison79;
                      comparison79 = index82;
                      if (comparison79 < 0)
                      {
                        return comparison79;
                      };
                      if (comparison79 > 0)
                      {
                        return comparison79;
                      };
                      break;
                    }
                  // At step 3 both operands have matched on domain, total sent and emails. The
                  // call's result is returned as is.
                  default:
                    {
                      return Campaign.Stats.tb(this, obj, null);
                    }
                };
              };
              return 0;
            }
            else
            {
              return 1;
            };
          }
          else
          {
            if (obj != null)
            {
              return -1;
            }
            else
            {
              return 0;
            };
          };
        }
        /// <summary>
        /// The cast throws InvalidCastException for another type. A null obj reaches the typed
        /// overload and gives 1.
        /// </summary>
        public int CompareTo(object obj)
        {
          return this.CompareTo((EmailDomainPerformance)obj);
        }
      }
    }
  }
}
