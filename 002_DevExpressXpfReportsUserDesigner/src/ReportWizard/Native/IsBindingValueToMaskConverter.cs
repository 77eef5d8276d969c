/*
 * Multi-binding converter that takes a popup editor and an IsBindingValue flag, sets that editor's
 * mask for the template field in its grid row, and returns the mask string. Binding values and
 * strings get no mask, dates get a date-time mask that is also used as the display format,
 * floating types get a regular expression, and other types get a numeric mask.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Utils;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.Wizards.Templates;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public class IsBindingValueToMaskConverter : MarkupExtension, IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // Any null or unset input returns null before the casts, which require values[0] to be
            // the editor and values[1] a bool.
            if(values.Any(x => x == null || x == DependencyProperty.UnsetValue)) return null;
            var popupBaseEdit = (PopupBaseEdit)values[0];
            var isBindingValue = (bool)values[1];
            // The editor's DataContext must be an EditGridCellData; the cast throws otherwise.
            var editGridCellData = (EditGridCellData)popupBaseEdit.DataContext;
            var templateField = editGridCellData.RowData.Row as TemplateField;
            if(templateField == null) return null;
            var type = templateField.Type;
            if(isBindingValue || type == typeof(string)) {
                popupBaseEdit.MaskType = MaskType.None;
                popupBaseEdit.MaskUseAsDisplayFormat = false;
                return null;
            }
            if(type == typeof(DateTime) || type == typeof(DateTime?)) {
                popupBaseEdit.MaskType = MaskType.DateTimeAdvancingCaret;
                popupBaseEdit.MaskUseAsDisplayFormat = true;
            } else {
                if(PSNativeMethods.IsFloatType(type)) {
                    popupBaseEdit.MaskType = MaskType.RegEx;
                    popupBaseEdit.MaskShowPlaceHolders = false;
                    popupBaseEdit.MaskAutoComplete = AutoCompleteType.Optimistic;
                    return @"\-?\d+(\R.\d+)?";
                }
                popupBaseEdit.MaskType = MaskType.Numeric;
            }
            // Dates and non-floating types both return d as the mask text.
            return "d";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
