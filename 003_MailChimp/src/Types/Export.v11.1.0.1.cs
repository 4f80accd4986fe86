/*
 * Defines two record types for export results: ListData pairs a row of column names with a jagged
 * array of row values, and SubsriberAction holds four strings bound by data contract to the keys
 * action, timestamp, url and ip. Each type is filled by its constructor and exposed through
 * getter-only properties over internal fields. Both implement value equality with a matching hash
 * built by the same shift-and-add mix, so instances with equal contents compare equal and hash
 * alike. SubsriberAction also orders instances field by field with ordinal string comparison.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
            using Microsoft.FSharp.Core;
namespace MailChimp.Types {
            /// <summary>
            /// Static container that groups the export record types; it holds no state of its own.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Module)]
            public static class Export {
              /// <summary>
              /// Table of exported list data: Header gives column names and Data gives one object
              /// array per row. Equality and hashing look at the contents of both arrays, not at
              /// the array references.
              /// </summary>
              [Serializable]
              [CompilationMapping(SourceConstructFlags.RecordType)]
              public sealed class ListData : IEquatable<Export.ListData>, IStructuralEquatable {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal string[] HeaderNames;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal object[][] Rows;
                [CompilationMapping(SourceConstructFlags.Field, 0)]
                public string[] Header { get { return this.HeaderNames; } }
                [CompilationMapping(SourceConstructFlags.Field, 1)]
                public object[][] Data { get { return this.Rows; } }
                /// <summary>
                /// Stores the caller's arrays as given, without copying or checking lengths. Later
                /// changes to those arrays therefore show through Header and Data and alter the
                /// equality and hash results.
                /// </summary>
                public ListData(string[] header, object[][] data) {
                  this.HeaderNames = header;
                  this.Rows = data;
                }
                /// <summary>
                /// Folds the hashes of Rows and then HeaderNames into a, each step computing
                /// constant + (fieldHash + (a &lt;&lt; 6) + (a &gt;&gt; 2)). With a starting at 0,
                /// the first step reduces to constant + hash of Rows, and the sums wrap on overflow
                /// in the default unchecked context. F# generic hashing hashes arrays by their
                /// elements, so two tables with equal contents in separate arrays get the same
                /// hash.
                /// </summary>
                public int GetHashCode(System.Collections.IEqualityComparer comp) {
                  if (this != null) {
                    int a = 0;
                    a = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object[][]>(comp, this.Rows) + ((a << 6) + (a >> 2)));
                    a = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string[]>(comp, this.HeaderNames) + ((a << 6) + (a >> 2)));
                    return a;
                  } else {
                    return 0;
                  }
                }
                /// <summary>
                /// Uses F#'s generic equality comparer, so the parameterless hash agrees with the
                /// structural Equals.
                /// </summary>
                public sealed override int GetHashCode() {
                  return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }
                /// <summary>
                /// Returns false for null or for any object that is not a ListData. Otherwise it
                /// compares headers first and checks rows only when the headers match, both element
                /// by element through the supplied comparer.
                /// </summary>
                public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
                  if (this != null) {
                    Export.ListData a = obj as Export.ListData;
                    if (a != null) {
                      if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string[]>(comp, this.HeaderNames, a.HeaderNames)) {
                        return (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<object[][]>(comp, this.Rows, a.Rows));
                      } else {
                        return false;
                      }
                    } else {
                      return false;
                    }
                  } else {
                    return (object)obj == null;
                  }
                }
                /// <summary>
                /// Keeps the same header-then-rows order but uses F#'s equivalence-relation
                /// equality, under which a floating-point NaN inside a row equals itself. A table
                /// therefore always equals itself, even when it holds NaN.
                /// </summary>
                public bool Equals(Export.ListData obj) {
                  if (this != null) {
                    if (obj != null) {
                      if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string[]>((this.HeaderNames), (obj.HeaderNames))) {
                        return (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<object[][]>((this.Rows), (obj.Rows)));
                      } else {
                        return false;
                      }
                    } else {
                      return false;
                    }
                  } else {
                    return (object)obj == null;
                  }
                }
                /// <summary>
                /// Routes any ListData argument to the typed overload; null or any other type gives
                /// false.
                /// </summary>
                public sealed override bool Equals(object obj) {
                  Export.ListData a = obj as Export.ListData;
                  if (a != null) {
                    return Equals(a);
                  } else {
                    return false;
                  }
                }
              }
              /// <summary>
              /// One subscriber activity entry made of four strings. The DataMember names map the
              /// lowercase keys action, timestamp, url and ip onto the fields during data-contract
              /// serialization, and the empty Namespace keeps the contract free of an XML
              /// namespace.
              /// </summary>
              [Serializable]
              [DataContract(Namespace="")]
              [CompilationMapping(SourceConstructFlags.RecordType)]
              public sealed class SubsriberAction : IEquatable<Export.SubsriberAction>, IStructuralEquatable, IComparable<Export.SubsriberAction>, IStructuralComparable, IComparable {
                [DataMember(Name="action")]
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal string ActionName;
                [DataMember(Name="timestamp")]
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal string TimestampValue;
                [DataMember(Name="url")]
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal string UrlValue;
                [DataMember(Name="ip")]
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal string IpAddress;
                [CompilationMapping(SourceConstructFlags.Field, 0)]
                public string Action { get { return this.ActionName; } }
                [CompilationMapping(SourceConstructFlags.Field, 1)]
                public string Timestamp { get { return this.TimestampValue; } }
                [CompilationMapping(SourceConstructFlags.Field, 2)]
                public string Url { get { return this.UrlValue; } }
                [CompilationMapping(SourceConstructFlags.Field, 3)]
                public string IP { get { return this.IpAddress; } }
                /// <summary>
                /// Accepts null for any of the four values. A null value contributes 0 to the hash
                /// and sorts before any non-null string in comparisons.
                /// </summary>
                public SubsriberAction(string action, string timestamp, string url, string iP) {
                  this.ActionName = action;
                  this.TimestampValue = timestamp;
                  this.UrlValue = url;
                  this.IpAddress = iP;
                }
                /// <summary>
                /// Orders lexicographically by Action, then Timestamp, Url and IP, returning the
                /// first nonzero ordinal result. For example, Action "click" against "open" is
                /// negative at the first character, so Timestamp is never examined; equal Actions
                /// fall through to Timestamp. A null argument ranks below this instance, giving 1.
                /// Ordinal order of Timestamp strings matches time order only when the strings
                /// share one fixed-width format.
                /// </summary>
                public int CompareTo(Export.SubsriberAction obj) {
                  if (this != null) {
                    if (obj != null) {
                      System.Collections.IComparer cOMP;
                      int ret;
                      cOMP = LanguagePrimitives.GenericComparer;
                      // CompareOrdinal compares UTF-16 code units without folding case or culture,
                      // so "Open" sorts before "click" because 'O' (79) is below 'c' (99).
                      ret = System.String.CompareOrdinal(this.ActionName, obj.ActionName);
                      if (ret < 0) {
                        return ret;
                      } else {
                        if (ret > 0) {
                          return ret;
                        } else {
                          cOMP = LanguagePrimitives.GenericComparer;
                          ret = System.String.CompareOrdinal(this.TimestampValue, obj.TimestampValue);
                          if (ret < 0) {
                            return ret;
                          } else {
                            if (ret > 0) {
                              return ret;
                            } else {
                              cOMP = LanguagePrimitives.GenericComparer;
                              ret = System.String.CompareOrdinal(this.UrlValue, obj.UrlValue);
                              if (ret < 0) {
                                return ret;
                              } else {
                                if (ret > 0) {
                                  return ret;
                                } else {
                                  cOMP = LanguagePrimitives.GenericComparer;
                                  return System.String.CompareOrdinal(this.IpAddress, obj.IpAddress);
                                }
                              }
                            }
                          }
                        }
                      }
                    } else {
                      return 1;
                    }
                  } else {
                    if (obj != null) {
                      return -1;
                    } else {
                      return 0;
                    }
                  }
                }
                /// <summary>
                /// Casts to SubsriberAction, so an argument of another type throws
                /// InvalidCastException instead of returning a value. Null casts to null and yields
                /// 1.
                /// </summary>
                public int CompareTo(object obj) {
                  return CompareTo((Export.SubsriberAction)obj);
                }
                /// <summary>
                /// Applies the same field order and ordinal rules as the typed CompareTo. The cast
                /// at the top throws for an argument that is not a SubsriberAction.
                /// </summary>
                public int CompareTo(object obj, System.Collections.IComparer comp) {
                  Export.SubsriberAction other = (Export.SubsriberAction)obj;
                  if (this != null) {
                    if (((Export.SubsriberAction)obj) != null) {
                      int ret;
                      ret = System.String.CompareOrdinal(this.ActionName, other.ActionName);
                      if (ret < 0) {
                        return ret;
                      } else {
                        if (ret > 0) {
                          return ret;
                        } else {
                          ret = System.String.CompareOrdinal(this.TimestampValue, other.TimestampValue);
                          if (ret < 0) {
                            return ret;
                          } else {
                            if (ret > 0) {
                              return ret;
                            } else {
                              ret = System.String.CompareOrdinal(this.UrlValue, other.UrlValue);
                              if (ret < 0) {
                                return ret;
                              } else {
                                if (ret > 0) {
                                  return ret;
                                } else {
                                  return System.String.CompareOrdinal(this.IpAddress, other.IpAddress);
                                }
                              }
                            }
                          }
                        }
                      }
                    } else {
                      return 1;
                    }
                  } else {
                    if (((Export.SubsriberAction)obj) != null) {
                      return -1;
                    } else {
                      return 0;
                    }
                  }
                }
                /// <summary>
                /// Mixes the four field hashes in reverse field order, IP first and Action last,
                /// with the same constant-plus-shift step as ListData; a null field contributes 0.
                /// These string hashes agree with the ordinal string.Equals used by Equals, so
                /// equal entries hash alike.
                /// </summary>
                public int GetHashCode(System.Collections.IEqualityComparer comp) {
                  if (this != null) {
                    int a = 0;
                    a = -1640531527 + (((this.IpAddress == null ? 0 : this.IpAddress.GetHashCode()) + ((a << 6) + (a >> 2))));
                    a = -1640531527 + (((this.UrlValue == null ? 0 : this.UrlValue.GetHashCode()) + ((a << 6) + (a >> 2))));
                    a = -1640531527 + (((this.TimestampValue == null ? 0 : this.TimestampValue.GetHashCode()) + ((a << 6) + (a >> 2))));
                    a = -1640531527 + (((this.ActionName == null ? 0 : this.ActionName.GetHashCode()) + ((a << 6) + (a >> 2))));
                    return a;
                  } else {
                    return 0;
                  }
                }
                public sealed override int GetHashCode() {
                  return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }
                /// <summary>
                /// Compares all four fields with ordinal, case-sensitive string.Equals and stops at
                /// the first mismatch. Two null fields count as equal, and a non-SubsriberAction
                /// argument gives false.
                /// </summary>
                public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
                  if (this != null) {
                    Export.SubsriberAction a = obj as Export.SubsriberAction;
                    if (a != null) {
                      if (string.Equals(this.ActionName, a.ActionName)) {
                        if (string.Equals(this.TimestampValue, a.TimestampValue)) {
                          if (string.Equals(this.UrlValue, a.UrlValue)) {
                            return string.Equals(this.IpAddress, a.IpAddress);
                          } else {
                            return false;
                          }
                        } else {
                          return false;
                        }
                      } else {
                        return false;
                      }
                    } else {
                      return false;
                    }
                  } else {
                    return (object)obj == null;
                  }
                }
                /// <summary>
                /// Matches the comparer overload field for field, and returns false when the
                /// argument is null.
                /// </summary>
                public bool Equals(Export.SubsriberAction obj) {
                  if (this != null) {
                    if (obj != null) {
                      if (string.Equals(this.ActionName, obj.ActionName)) {
                        if (string.Equals(this.TimestampValue, obj.TimestampValue)) {
                          if (string.Equals(this.UrlValue, obj.UrlValue)) {
                            return string.Equals(this.IpAddress, obj.IpAddress);
                          } else {
                            return false;
                          }
                        } else {
                          return false;
                        }
                      } else {
                        return false;
                      }
                    } else {
                      return false;
                    }
                  } else {
                    return (object)obj == null;
                  }
                }
                /// <summary>
                /// Forwards SubsriberAction arguments to the typed Equals; null or any other type
                /// gives false.
                /// </summary>
                public sealed override bool Equals(object obj) {
                  Export.SubsriberAction a = obj as Export.SubsriberAction;
                  if (a != null) {
                    return Equals(a);
                  } else {
                    return false;
                  }
                }
              }
            }
}
