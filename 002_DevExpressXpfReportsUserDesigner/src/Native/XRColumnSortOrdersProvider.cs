/*
 * Gives XAML a fixed list that pairs each XRColumnSortOrder value with its display name.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Markup;
    using DevExpress.Utils;
    using DevExpress.XtraPrinting.Native;
    using DevExpress.XtraReports.UI;
    class SortOrderData : ImmutableObject {
        public XRColumnSortOrder SortOrder { get; private set; }
        public string DisplayName { get; private set; }
        public SortOrderData(XRColumnSortOrder order) {
            SortOrder = order;
            // The display name is computed once, when the entry is built.
            DisplayName = DisplayTypeNameHelper.GetDisplayTypeName(order);
        }
    }
    public class XRColumnSortOrdersProvider : MarkupExtension {
        /// <summary>
        /// Built once for the type, in the order Enum.GetValues returns the values, which is sorted
        /// by their underlying numbers. Every ProvideValue call returns this same array.
        /// </summary>
        static readonly IEnumerable<SortOrderData> sortOrders = Enum.GetValues(typeof(XRColumnSortOrder)).Cast<XRColumnSortOrder>().Select((x) => new SortOrderData(x)).ToArray();
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return sortOrders;
        }
    }
}
