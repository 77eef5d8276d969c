/*
 * This multi-binding converter decides whether the argument nodes for a summary function are
 * shown. It takes the function name and the argument node list. The nodes are shown only when a
 * function other than the localized Count is chosen and the list holds at least one node. Inverse
 * swaps that outcome, and the markup extension passes its own Inverse setting into the converter.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class SummaryFunctionToArgumentNodesVisibilityConverter : IMultiValueConverter {
        private readonly bool inverse;

        public SummaryFunctionToArgumentNodesVisibilityConverter(bool inverse = false) {
            this.inverse = inverse;
        }

        public bool Inverse { get { return inverse; } }

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // Unresolved bindings collapse the element whatever the value of Inverse.
            if(values.Any(x => x == DependencyProperty.UnsetValue))
                return Visibility.Collapsed;
            // A null input leads to Visible only when inverted, the same outcome as when the hide
            // condition below holds.
            if(values.Any(x => x == null))
                return inverse ? Visibility.Visible : Visibility.Collapsed;
            string summaryFunctionString = (string)values[0];
            var argumentNodes = (System.Collections.Generic.IEnumerable<FieldListNodeBase>)values[1];
            // Worked case: a non-Count function with two nodes gives condition false, so the
            // result is Visible, or Collapsed with Inverse. The localized Count name, or an empty
            // node list, gives condition true and the reverse result.
            bool condition = summaryFunctionString == null
                        || summaryFunctionString == ReportDesignerLocalizer.GetString(ReportDesignerStringId.FunctionNameCount)
                        || argumentNodes == null
                        || !argumentNodes.Any();
            // condition XOR inverse gives Collapsed when exactly one of the two is true.
            return condition ^ inverse ? Visibility.Collapsed : Visibility.Visible;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }

        #endregion
    }

    public class SummaryFunctionToArgumentNodesVisibilityConverterExtension : MarkupExtension {
        public bool Inverse { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new SummaryFunctionToArgumentNodesVisibilityConverter(Inverse);
        }
    }

}
