// The converters that 002's converter markup extensions (src/Native/*ConverterExtension.cs, XRScrollViewer.cs,
// src/PrintingPermissionsDisplayNameConverterExtension.cs) create but the copy lacks.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    // An editor that works on one component is enabled only while the selection stands for a single item.
    public class IsEnableEditorMultiSelectionConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var model = value as IMultiModel;
            return model != null && model.GetUnderlyingItem() != null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
    // A context menu item that acts on the selection is enabled while something is selected.
    public class SelectedItemsToContextMenuItemIsEnabledConverter : HasItemsConverter { }
    // The status bar text of the report object behind the selection.
    public class XRModelToStatusInfoConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var model = value as IMultiModel;
            return model == null ? string.Empty : StatusInfoHelper.GetStatusInfo(model.GetUnderlyingXRObject<object>());
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
    // True when the bound designer view is of the view type given as ConverterParameter.
    public class ReportDesignerViewToBooleanConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var viewType = (Type)parameter;
            return value != null && viewType.IsInstanceOfType(value);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
    // The ribbon header shows only while the bound designer view is of the view type given as ConverterParameter.
    public class ReportDesignerViewToRibbonHeaderVisibilityConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return (bool)new ReportDesignerViewToBooleanConverter().Convert(value, typeof(bool), parameter, culture) ? Visibility.Visible : Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}

namespace DevExpress.Xpf.Reports.UserDesigner {
    // A printing permission's display name, as for any enum value.
    public class PrintingPermissionsDisplayNameConverter : Native.EnumToDisplayNameConverter { }
}

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    // Validates the data member picked in a popup tree against the selection it is picked for.
    public class DataMemberPopupSelectionValidator {
        public DataMemberPopupSelectionValidator(IMultiModel selectedItem) { SelectedItem = selectedItem; }
        public IMultiModel SelectedItem { get; private set; }
    }
}
