/*
 * Defines order data records and the comparison, hashing and equality logic they rely on. Orders
 * holds a total and a list of OrdersDataItem values, and each item holds a list of OrderDetails
 * lines; all of them map to snake_case data-contract names in an empty namespace. The static
 * helpers at the top do the field-by-field work, and the records' CompareTo, GetHashCode and
 * Equals methods call them. The record fields are set by the constructors and exposed only through
 * getters. Order and OrderItem are mutable classes with public fields that become an Input by
 * passing themselves to InputHelper.build.
 */
namespace MailChimp.Types
{
    using Microsoft.FSharp.Core;
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Runtime.Serialization;

    /// <summary>
    /// Static container for the helpers and the nested record and input classes. Every helper takes
    /// a trailing Unit argument, and every call in this file passes null for it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Ecommerce
    {
        /// <summary>
        /// Second half of the OrderDetails ordering, reached only when line number, product id,
        /// product name and SKU all tie. It compares category id, then category name, then
        /// quantity, then cost, and returns the first non-zero result. Example: if the quantities
        /// are 2 and 5, the result is -1 and cost is never read.
        /// </summary>
        internal static int CompareCategoryQuantityCost(Ecommerce.OrderDetails details, Ecommerce.OrderDetails other, Unit unitVar)
        {
            // The default generic comparer is fetched here but used only at the last step, for
            // costs that are neither less, greater nor equal.
            IComparer genericComparer = LanguagePrimitives.GenericComparer;
            int first = details.CategoryIdentifier;
            int second = other.CategoryIdentifier;
            // The three-way test avoids subtraction, which could overflow. For example,
            // int.MinValue against 1 gives -1 here, while subtracting the two values would wrap
            // around to a positive number.
            int num = (first < second) ? -1 : ((first > second) ? 1 : 0);
            if (num != 0)
            {
                return num;
            }
            // Ordinal comparison uses raw character codes with no culture rules. A null name sorts
            // before any non-null name, and two nulls compare as 0.
            num = string.CompareOrdinal(details.CategoryNameValue, other.CategoryNameValue);
            if (num != 0)
            {
                return num;
            }
            first = details.QuantityValue;
            second = other.QuantityValue;
            num = (first < second) ? -1 : ((first > second) ? 1 : 0);
            if (num != 0)
            {
                return num;
            }
            double cost = details.CostValue;
            double otherCost = other.CostValue;
            // The explicit <, > and == tests settle every ordinary pair of doubles, so the
            // comparer below is reached only when at least one cost is NaN.
            if (cost < otherCost)
            {
                return -1;
            }
            if (cost > otherCost)
            {
                return 1;
            }
            if (cost == otherCost)
            {
                return 0;
            }
            // Only NaN costs get here, and the result comes from F#'s generic double comparison.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(genericComparer, cost, otherCost);
        }

        internal static int CompareByLineAndProduct(Ecommerce.OrderDetails details, Ecommerce.OrderDetails other, Unit unitVar)
        {
            int first = details.LineNumber;
            int second = other.LineNumber;
            int num = (first < second) ? -1 : ((first > second) ? 1 : 0);
            if (num != 0)
            {
                return num;
            }
            first = details.ProductIdentifier;
            second = other.ProductIdentifier;
            num = (first < second) ? -1 : ((first > second) ? 1 : 0);
            if (num != 0)
            {
                return num;
            }
            // Name and SKU are compared ordinally, with null sorting first, as with category name.
            num = string.CompareOrdinal(details.ProductNameValue, other.ProductNameValue);
            if (num != 0)
            {
                return num;
            }
            num = string.CompareOrdinal(details.ProductSkuValue, other.ProductSkuValue);
            if (num != 0)
            {
                return num;
            }
            // Every field before this point tied, so category, quantity and cost decide the
            // result.
            return CompareCategoryQuantityCost(details, other, null);
        }

        /// <summary>
        /// Uses the same field order and tie-breaks as CompareCategoryQuantityCost. The only
        /// difference is that a NaN cost is settled by the comparer the caller supplies, not by the
        /// default one.
        /// </summary>
        internal static int CompareCategoryQuantityCostWithComparer(IComparer comp, Ecommerce.OrderDetails details, Ecommerce.OrderDetails other, Unit unitVar)
        {
            int first = details.CategoryIdentifier;
            int second = other.CategoryIdentifier;
            int num = (first < second) ? -1 : ((first > second) ? 1 : 0);
            if (num != 0)
            {
                return num;
            }
            num = string.CompareOrdinal(details.CategoryNameValue, other.CategoryNameValue);
            if (num != 0)
            {
                return num;
            }
            first = details.QuantityValue;
            second = other.QuantityValue;
            num = (first < second) ? -1 : ((first > second) ? 1 : 0);
            if (num != 0)
            {
                return num;
            }
            double cost = details.CostValue;
            double otherCost = other.CostValue;
            if (cost < otherCost)
            {
                return -1;
            }
            if (cost > otherCost)
            {
                return 1;
            }
            if (cost == otherCost)
            {
                return 0;
            }
            // Reached only for NaN costs; the comparer passed in decides the result.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, cost, otherCost);
        }

        /// <summary>
        /// Comparer-aware version of CompareByLineAndProduct, used by the IStructuralComparable
        /// CompareTo. The comp argument only matters if the chain reaches a NaN cost.
        /// </summary>
        internal static int CompareByLineAndProductWithComparer(IComparer comp, Ecommerce.OrderDetails details, Ecommerce.OrderDetails other, Unit unitVar)
        {
            int first = details.LineNumber;
            int second = other.LineNumber;
            int num = (first < second) ? -1 : ((first > second) ? 1 : 0);
            if (num != 0)
            {
                return num;
            }
            first = details.ProductIdentifier;
            second = other.ProductIdentifier;
            num = (first < second) ? -1 : ((first > second) ? 1 : 0);
            if (num != 0)
            {
                return num;
            }
            num = string.CompareOrdinal(details.ProductNameValue, other.ProductNameValue);
            if (num != 0)
            {
                return num;
            }
            num = string.CompareOrdinal(details.ProductSkuValue, other.ProductSkuValue);
            if (num != 0)
            {
                return num;
            }
            // The comparer is passed on so that the cost step can use it.
            return CompareCategoryQuantityCostWithComparer(comp, details, other, null);
        }

        /// <summary>
        /// Folds all eight OrderDetails fields into one int, starting with cost and ending with
        /// line number, the reverse of declaration order. At each step the field's hash is added to
        /// the running hash shifted left 6 and right 2, and a fixed constant is added. Example for
        /// the first step: hash is 0, so both shifts give 0 and the result is the constant plus the
        /// cost's hash. In the default unchecked context the sums wrap on overflow.
        /// </summary>
        internal static int GetOrderDetailsHashCode(IEqualityComparer comp, Ecommerce.OrderDetails details, Unit unitVar)
        {
            int hash = 0;
            // Only the cost goes through the comparer. Int fields are added as their own values,
            // and strings use string.GetHashCode with null counting as 0.
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, details.CostValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (details.QuantityValue + ((hash << 6) + (hash >> 2)));
            string str = details.CategoryNameValue;
            hash = -1640531527 + (((str != null) ? str.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (details.CategoryIdentifier + ((hash << 6) + (hash >> 2)));
            str = details.ProductSkuValue;
            hash = -1640531527 + (((str != null) ? str.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
            str = details.ProductNameValue;
            hash = -1640531527 + (((str != null) ? str.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (details.ProductIdentifier + ((hash << 6) + (hash >> 2)));
            // Line number is folded in last, so it has the least time to be mixed with the other
            // fields.
            hash = -1640531527 + (details.LineNumber + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Structural equality against an arbitrary object. It returns false for null or a
        /// non-OrderDetails argument. Otherwise it compares all eight fields in declaration order,
        /// with ordinal string equality in which two nulls are equal. Cost uses plain ==, so a NaN
        /// cost does not equal anything here.
        /// </summary>
        internal static bool EqualsObjectDetails(Ecommerce.OrderDetails details, object obj, Unit unitVar)
        {
            Ecommerce.OrderDetails other = obj as Ecommerce.OrderDetails;
            return (other != null)
                && (details.LineNumber == other.LineNumber)
                && (details.ProductIdentifier == other.ProductIdentifier)
                && string.Equals(details.ProductNameValue, other.ProductNameValue)
                && string.Equals(details.ProductSkuValue, other.ProductSkuValue)
                && (details.CategoryIdentifier == other.CategoryIdentifier)
                && string.Equals(details.CategoryNameValue, other.CategoryNameValue)
                && (details.QuantityValue == other.QuantityValue)
                && (details.CostValue == other.CostValue);
        }

        /// <summary>
        /// Typed equality behind Equals(OrderDetails). The caller has already ruled out a null
        /// other. The fields are checked in the same order as EqualsObjectDetails, and cost is
        /// handled separately below.
        /// </summary>
        internal static bool EqualsOrderDetails(Ecommerce.OrderDetails details, Ecommerce.OrderDetails other, Unit unitVar)
        {
            if ((details.LineNumber == other.LineNumber)
                && (details.ProductIdentifier == other.ProductIdentifier)
                && string.Equals(details.ProductNameValue, other.ProductNameValue)
                && string.Equals(details.ProductSkuValue, other.ProductSkuValue)
                && (details.CategoryIdentifier == other.CategoryIdentifier)
                && string.Equals(details.CategoryNameValue, other.CategoryNameValue)
                && (details.QuantityValue == other.QuantityValue))
            {
                double num = details.CostValue;
                double num2 = other.CostValue;
                // x != x is true only for NaN, so two NaN costs count as equal here. One NaN
                // against a number falls through to == and gives false.
                if ((num != num) && (num2 != num2))
                {
                    return true;
                }
                return (num == num2);
            }
            return false;
        }

        /// <summary>
        /// Hash for OrdersDataItem, built with the same fold. It starts with the line list and ends
        /// with store id. The list, both nullable totals and the order total go through comp, the
        /// date uses its own comparer-aware GetHashCode, and strings use string.GetHashCode with
        /// null as 0.
        /// </summary>
        internal static int GetDataItemHashCode(IEqualityComparer comp, Ecommerce.OrdersDataItem item, Unit unitVar)
        {
            int hash = 0;
            // Hashing the line list takes every nested OrderDetails into account, so the cost of
            // this step grows with the number of lines.
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCList<Ecommerce.OrderDetails>>(comp, item.LinesValue) + ((hash << 6) + (hash >> 2)));
            MCDateTime orderDate = item.OrderDateValue;
            hash = -1640531527 + (orderDate.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCNull<double>>(comp, item.ShipTotalValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCNull<double>>(comp, item.TaxTotalValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, item.OrderTotalValue) + ((hash << 6) + (hash >> 2)));
            string str = item.EmailValue;
            hash = -1640531527 + (((str != null) ? str.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
            str = item.OrderIdentifier;
            hash = -1640531527 + (((str != null) ? str.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
            str = item.StoreNameValue;
            hash = -1640531527 + (((str != null) ? str.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
            str = item.StoreIdentifier;
            hash = -1640531527 + (((str != null) ? str.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Comparer-aware equality for OrdersDataItem. Store id is not checked here because
        /// Equals(object, IEqualityComparer) compares it before calling. Checks run from cheap to
        /// costly: strings, the order total with ==, tax and ship through comp, then the date, and
        /// finally the line list. The list is therefore walked only when everything else matched.
        /// </summary>
        internal static bool EqualsDataItemWithComparer(Ecommerce.OrdersDataItem item, Ecommerce.OrdersDataItem that, IEqualityComparer comp, Unit unitVar)
        {
            if (string.Equals(item.StoreNameValue, that.StoreNameValue)
                && string.Equals(item.OrderIdentifier, that.OrderIdentifier)
                && string.Equals(item.EmailValue, that.EmailValue)
                && (item.OrderTotalValue == that.OrderTotalValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCNull<double>>(comp, item.TaxTotalValue, that.TaxTotalValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCNull<double>>(comp, item.ShipTotalValue, that.ShipTotalValue))
            {
                MCDateTime orderDate = item.OrderDateValue;
                MCDateTime otherDate = that.OrderDateValue;
                // The date is compared through its own Equals overload with comp, and the line
                // list only if the dates match.
                return orderDate.Equals((object) otherDate, comp) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCList<Ecommerce.OrderDetails>>(comp, item.LinesValue, that.LinesValue);
            }
            return false;
        }

        /// <summary>
        /// Typed equality behind Equals(OrdersDataItem). The caller has already rejected null and
        /// matched the store id. Store name, order id and email are compared first; the totals,
        /// date and line list follow only if all three match.
        /// </summary>
        internal static bool EqualsDataItem(Ecommerce.OrdersDataItem item, Ecommerce.OrdersDataItem obj, Unit unitVar)
        {
            if (string.Equals(item.StoreNameValue, obj.StoreNameValue)
                && string.Equals(item.OrderIdentifier, obj.OrderIdentifier)
                && string.Equals(item.EmailValue, obj.EmailValue))
            {
                double total = item.OrderTotalValue;
                double otherTotal = obj.OrderTotalValue;
                // Two NaN order totals count as equal here, so NaN against NaN passes while NaN
                // against 10.0 fails.
                bool totalsEqual = ((total != total) && (otherTotal != otherTotal)) || (total == otherTotal);
                // Nested values use F#'s ER generic equality in this order: tax, ship, date, then
                // the line list.
                return totalsEqual
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCNull<double>>(item.TaxTotalValue, obj.TaxTotalValue)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCNull<double>>(item.ShipTotalValue, obj.ShipTotalValue)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCDateTime>(item.OrderDateValue, obj.OrderDateValue)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCList<Ecommerce.OrderDetails>>(item.LinesValue, obj.LinesValue);
            }
            return false;
        }

        /// <summary>
        /// One order line: product, category, quantity and cost under a line number. It is
        /// serialized with data-contract names such as line_num and qty. It supports value
        /// equality, hashing and a total ordering that puts line number first, all through the
        /// module helpers.
        /// </summary>
        [Serializable, DataContract(Namespace="")]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class OrderDetails : IEquatable<MailChimp.Types.Ecommerce.OrderDetails>, IStructuralEquatable, IComparable<MailChimp.Types.Ecommerce.OrderDetails>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The backing fields are internal and hidden from the debugger. Each getter below
            /// exposes one of them, and its CompilationMapping index gives the field's position,
            /// from 0 to 7.
            /// </summary>
            [DataMember(Name="line_num"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int LineNumber;
            [DataMember(Name="product_id"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int ProductIdentifier;
            [DataMember(Name="product_name"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string ProductNameValue;
            [DataMember(Name="product_sku"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string ProductSkuValue;
            [DataMember(Name="product_category_id"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int CategoryIdentifier;
            [DataMember(Name="product_category_name"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string CategoryNameValue;
            [DataMember(Name="qty"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int QuantityValue;
            [DataMember(Name="cost"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal double CostValue;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int LineNum
            {
                get
                {
                    return this.LineNumber;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int ProductID
            {
                get
                {
                    return this.ProductIdentifier;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string ProductName
            {
                get
                {
                    return this.ProductNameValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public string ProductSku
            {
                get
                {
                    return this.ProductSkuValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public int CategoryID
            {
                get
                {
                    return this.CategoryIdentifier;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public string CategoryName
            {
                get
                {
                    return this.CategoryNameValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public int Quantity
            {
                get
                {
                    return this.QuantityValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public double Cost
            {
                get
                {
                    return this.CostValue;
                }
            }

            /// <summary>
            /// Stores each argument as given, with no null or range checks, so a null name or a
            /// negative quantity is kept.
            /// </summary>
            public OrderDetails(int lineNum, int productID, string productName, string productSku, int categoryID, string categoryName, int quantity, double cost)
            {
                this.LineNumber = lineNum;
                this.ProductIdentifier = productID;
                this.ProductNameValue = productName;
                this.ProductSkuValue = productSku;
                this.CategoryIdentifier = categoryID;
                this.CategoryNameValue = categoryName;
                this.QuantityValue = quantity;
                this.CostValue = cost;
            }

            /// <summary>
            /// Null sorts before any instance, so comparing this instance against a null argument
            /// returns 1.
            /// </summary>
            public int CompareTo(MailChimp.Types.Ecommerce.OrderDetails obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return Ecommerce.CompareByLineAndProduct(this, obj, null);
                    }
                    return 1;
                }
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }

            public int CompareTo(object obj)
            {
                // The cast has no type test, so an argument of another type throws
                // InvalidCastException. A null argument casts to null and yields 1.
                return this.CompareTo((MailChimp.Types.Ecommerce.OrderDetails) obj);
            }

            /// <summary>
            /// Structural comparison. The comparer reaches the cost step through
            /// CompareByLineAndProductWithComparer.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                MailChimp.Types.Ecommerce.OrderDetails other = (MailChimp.Types.Ecommerce.OrderDetails) obj;
                if (this != null)
                {
                    if ((MailChimp.Types.Ecommerce.OrderDetails) obj != null)
                    {
                        return Ecommerce.CompareByLineAndProductWithComparer(comp, this, other, null);
                    }
                    return 1;
                }
                if ((MailChimp.Types.Ecommerce.OrderDetails) obj != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// All eight fields feed the hash; comp is applied only to the cost.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    return Ecommerce.GetOrderDetailsHashCode(comp, this, null);
                }
                return 0;
            }

            /// <summary>
            /// The default hash goes through F#'s generic equality comparer, the same one the
            /// structural path receives by default.
            /// </summary>
            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Structural equality delegates to EqualsObjectDetails, which also handles a null or
            /// foreign obj.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    return Ecommerce.EqualsObjectDetails(this, obj, null);
                }
                return (obj == null);
            }

            /// <summary>
            /// Null or foreign arguments are rejected here, so EqualsOrderDetails always receives
            /// two instances.
            /// </summary>
            public bool Equals(MailChimp.Types.Ecommerce.OrderDetails obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return Ecommerce.EqualsOrderDetails(this, obj, null);
                    }
                    return false;
                }
                return (obj == null);
            }

            /// <summary>
            /// A null argument, or one that is not an OrderDetails, gives false.
            /// </summary>
            public override bool Equals(object obj)
            {
                MailChimp.Types.Ecommerce.OrderDetails details = obj as MailChimp.Types.Ecommerce.OrderDetails;
                if (details != null)
                {
                    return this.Equals(details);
                }
                return false;
            }
        }

        /// <summary>
        /// One order: store, order id, customer email, totals, date and its lines. It has
        /// structural equality and hashing but no ordering.
        /// </summary>
        [Serializable, DataContract(Namespace="")]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class OrdersDataItem : IEquatable<MailChimp.Types.Ecommerce.OrdersDataItem>, IStructuralEquatable
        {
            /// <summary>
            /// The backing fields are internal and set once by the constructor. Tax and ship totals
            /// use MCNull&lt;double&gt;, while the order total is a plain double.
            /// </summary>
            [DataMember(Name="store_id"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string StoreIdentifier;
            [DataMember(Name="store_name"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string StoreNameValue;
            [DataMember(Name="order_id"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string OrderIdentifier;
            [DataMember(Name="email"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string EmailValue;
            [DataMember(Name="order_total"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal double OrderTotalValue;
            [DataMember(Name="tax_total"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal MCNull<double> TaxTotalValue;
            [DataMember(Name="ship_total"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal MCNull<double> ShipTotalValue;
            [DataMember(Name="order_date"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal MCDateTime OrderDateValue;
            [DataMember(Name="lines"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal MCList<MailChimp.Types.Ecommerce.OrderDetails> LinesValue;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string StoreID
            {
                get
                {
                    return this.StoreIdentifier;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string StoreName
            {
                get
                {
                    return this.StoreNameValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string OrderID
            {
                get
                {
                    return this.OrderIdentifier;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public string Email
            {
                get
                {
                    return this.EmailValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public double OrderTotal
            {
                get
                {
                    return this.OrderTotalValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public MCNull<double> TaxTotal
            {
                get
                {
                    return this.TaxTotalValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public MCNull<double> ShipTotal
            {
                get
                {
                    return this.ShipTotalValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public MCDateTime OrderDate
            {
                get
                {
                    return this.OrderDateValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public MCList<MailChimp.Types.Ecommerce.OrderDetails> Lines
            {
                get
                {
                    return this.LinesValue;
                }
            }

            /// <summary>
            /// Stores all nine arguments unchanged. The line list is kept as the same reference
            /// that was passed in.
            /// </summary>
            public OrdersDataItem(string storeID, string storeName, string orderID, string email, double orderTotal, MCNull<double> taxTotal, MCNull<double> shipTotal, MCDateTime orderDate, MCList<MailChimp.Types.Ecommerce.OrderDetails> lines)
            {
                this.StoreIdentifier = storeID;
                this.StoreNameValue = storeName;
                this.OrderIdentifier = orderID;
                this.EmailValue = email;
                this.OrderTotalValue = orderTotal;
                this.TaxTotalValue = taxTotal;
                this.ShipTotalValue = shipTotal;
                this.OrderDateValue = orderDate;
                this.LinesValue = lines;
            }

            /// <summary>
            /// Delegates to GetDataItemHashCode, which mixes in every field, including each nested
            /// line.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    return Ecommerce.GetDataItemHashCode(comp, this, null);
                }
                return 0;
            }

            /// <summary>
            /// Uses F#'s generic equality comparer so the default hash matches the structural one.
            /// </summary>
            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Store id is compared here before delegating, and EqualsDataItemWithComparer relies
            /// on that because it does not check store id itself.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    MailChimp.Types.Ecommerce.OrdersDataItem that = obj as MailChimp.Types.Ecommerce.OrdersDataItem;
                    if ((that != null) && string.Equals(this.StoreIdentifier, that.StoreIdentifier))
                    {
                        return Ecommerce.EqualsDataItemWithComparer(this, that, comp, null);
                    }
                    return false;
                }
                return (obj == null);
            }

            /// <summary>
            /// The same pre-check on store id as the structural Equals; the remaining fields go to
            /// EqualsDataItem.
            /// </summary>
            public bool Equals(MailChimp.Types.Ecommerce.OrdersDataItem obj)
            {
                if (this != null)
                {
                    if ((obj != null) && string.Equals(this.StoreIdentifier, obj.StoreIdentifier))
                    {
                        return Ecommerce.EqualsDataItem(this, obj, null);
                    }
                    return false;
                }
                return (obj == null);
            }

            /// <summary>
            /// A null argument, or one that is not an OrdersDataItem, gives false without calling
            /// the typed Equals.
            /// </summary>
            public override bool Equals(object obj)
            {
                MailChimp.Types.Ecommerce.OrdersDataItem that = obj as MailChimp.Types.Ecommerce.OrdersDataItem;
                if (that != null)
                {
                    return this.Equals(that);
                }
                return false;
            }
        }

        /// <summary>
        /// A page of orders: a total count plus a list of order items. The total is stored as given
        /// and is never checked against the length of the list.
        /// </summary>
        [Serializable, DataContract(Namespace="")]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Orders : IEquatable<MailChimp.Types.Ecommerce.Orders>, IStructuralEquatable
        {
            [DataMember(Name="total"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int TotalValue;
            [DataMember(Name="data"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal MCList<MailChimp.Types.Ecommerce.OrdersDataItem> DataItemsValue;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int Total
            {
                get
                {
                    return this.TotalValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public MCList<MailChimp.Types.Ecommerce.OrdersDataItem> Data
            {
                get
                {
                    return this.DataItemsValue;
                }
            }

            /// <summary>
            /// Both values are stored unchanged, so the list reference is shared with the caller.
            /// </summary>
            public Orders(int total, MCList<MailChimp.Types.Ecommerce.OrdersDataItem> data)
            {
                this.TotalValue = total;
                this.DataItemsValue = data;
            }

            /// <summary>
            /// Uses the same fold as the other records: the list hash goes in first, then the
            /// total. Even an empty list with a total of 0 mixes in the constant twice.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int hash = 0;
                    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCList<MailChimp.Types.Ecommerce.OrdersDataItem>>(comp, this.DataItemsValue) + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (this.TotalValue + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                return 0;
            }

            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// The totals are compared before the list, so counts that differ return false without
            /// walking any order.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    MailChimp.Types.Ecommerce.Orders orders = obj as MailChimp.Types.Ecommerce.Orders;
                    return ((orders != null) && (this.TotalValue == orders.TotalValue)) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCList<MailChimp.Types.Ecommerce.OrdersDataItem>>(comp, this.DataItemsValue, orders.DataItemsValue);
                }
                return (obj == null);
            }

            public bool Equals(MailChimp.Types.Ecommerce.Orders obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Typed path: the list is compared with F#'s ER generic equality, not with
                        // a supplied comparer.
                        return (this.TotalValue == obj.TotalValue) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCList<MailChimp.Types.Ecommerce.OrdersDataItem>>(this.DataItemsValue, obj.DataItemsValue);
                    }
                    return false;
                }
                return (obj == null);
            }

            /// <summary>
            /// A null argument, or one that is not an Orders, gives false.
            /// </summary>
            public override bool Equals(object obj)
            {
                MailChimp.Types.Ecommerce.Orders orders = obj as MailChimp.Types.Ecommerce.Orders;
                if (orders != null)
                {
                    return this.Equals(orders);
                }
                return false;
            }
        }

        /// <summary>
        /// Mutable input describing one order. Every field is public, starts at its default (null
        /// or 0) until it is set, and is serialized under the data-contract name shown.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.ObjectType), DataContract(Namespace="")]
        [Serializable]
        public class Order : IInput
        {
            [DefaultValue, DataMember(Name="id")]
            public string ID;
            [DefaultValue, DataMember(Name="email_id")]
            public string EmailID;
            [DataMember(Name="email"), DefaultValue]
            public string Email;
            [DataMember(Name="total"), DefaultValue]
            public double Total;
            /// <summary>
            /// Order date, shipping and tax use the Opt wrapper, while total is a plain double.
            /// </summary>
            [DefaultValue, DataMember(Name="order_date")]
            public Opt<DateTime> OrderDate;
            [DefaultValue, DataMember(Name="shipping")]
            public Opt<double> Shipping;
            [DefaultValue, DataMember(Name="tax")]
            public Opt<double> Tax;
            [DefaultValue, DataMember(Name="store_id")]
            public string StoreID;
            [DefaultValue, DataMember(Name="store_name")]
            public string StoreName;
            [DefaultValue, DataMember(Name="plugin_id")]
            public string PluginID;
            [DataMember(Name="campaign_id"), DefaultValue]
            public string CampaignID;
            /// <summary>
            /// The line items are OrderItem instances, and the array stays null unless it is
            /// assigned.
            /// </summary>
            [DataMember(Name="items"), DefaultValue]
            public Ecommerce.OrderItem[] Items;
            /// <summary>
            /// Explicit interface implementation, so it is reachable only through an IInput
            /// reference. It passes the whole object to InputHelper.build.
            /// </summary>
            Input IInput.ToInput()
            {
                return InputHelper.build<Ecommerce.Order>(this);
            }
        }

        /// <summary>
        /// Mutable input for one line of an Order. Line number is Opt&lt;int&gt;, and quantity and
        /// cost are doubles. Each field keeps its default until it is assigned.
        /// </summary>
        [Serializable, CompilationMapping(SourceConstructFlags.ObjectType), DataContract(Namespace="")]
        public class OrderItem : IInput
        {
            [DefaultValue, DataMember(Name="line_num")]
            public Opt<int> LineNum;
            [DataMember(Name="product_id"), DefaultValue]
            public int ProductID;
            [DefaultValue, DataMember(Name="product_name")]
            public string ProductName;
            [DefaultValue, DataMember(Name="category_id")]
            public int CategoryID;
            [DataMember(Name="category_name"), DefaultValue]
            public string CategoryName;
            [DefaultValue, DataMember(Name="sku")]
            public string Sku;
            [DefaultValue, DataMember(Name="qty")]
            public double Quantity;
            [DefaultValue, DataMember(Name="cost")]
            public double Cost;
            /// <summary>
            /// Explicit interface implementation that hands this item to InputHelper.build, the
            /// same way Order does.
            /// </summary>
            Input IInput.ToInput()
            {
                return InputHelper.build<Ecommerce.OrderItem>(this);
            }
        }
    }
}
