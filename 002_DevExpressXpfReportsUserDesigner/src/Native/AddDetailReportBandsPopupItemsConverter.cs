/*
 * Builds the drop-down entries for adding a detail report band from a multi-binding of a selected
 * control, the designer diagram and a command. The first entry is always an unbound item. When the
 * report behind the control exposes list-typed members whose items have properties of their own, a
 * null separator follows, then one quoted entry per such member. GetRelationNames finds the report
 * and walks its effective data source under its DataMember to collect those relations. All entries
 * share one command and the detail report icon.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Localization;
using DevExpress.Data.Browsing;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Native.Data;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class AddDetailReportBandsPopupItemsConverter : MarkupExtension, IMultiValueConverter {
        object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // If any binding source has not resolved yet, the result is null, so the popup stays
            // empty until all three values arrive.
            if (values.Any(x => x == DependencyProperty.UnsetValue))
                return null;
            // The control is optional: a missing or non-XRControl value leaves only the unbound
            // entry. The diagram and command are cast directly, so a value of another type throws.
            XRControl control = values[0] as XRControl;
            XRDiagramControl diagram = (XRDiagramControl)values[1];
            ICommand command = (ICommand)values[2];
            if (diagram == null || command == null)
                return null;

            ObjectNameCollection names = GetRelationNames(control);

            List<BandDropDownItemModel> listBandModels = new List<BandDropDownItemModel>();
            listBandModels.Add(CreateMenuItem(diagram, ReportLocalizer.GetString(ReportStringId.UD_Bands_Unbound), null, command));
            if (names == null || names.Count == 0) {
                return listBandModels;
            }
            // A null entry separates the unbound item from the relation items. It is added only
            // when at least one relation exists.
            listBandModels.Add(null);
            foreach (ObjectName name in names)
                listBandModels.Add(CreateMenuItem(diagram, String.Format("\"{0}\"", name.DisplayName), name.FullName, command));
            return listBandModels;
        }
        BandDropDownItemModel CreateMenuItem(XRDiagramControl diagram, string name, string dataMember, ICommand command) {
            ImageSource image = ReportDesignerImageLoader.GetImageSource("Images/BandIcons/DetailReport.png", "Images/SVG/Bands/DetailReportBand.svg");
            return new BandDropDownItemModel(BandKind.DetailReport, command, image, name);
        }
        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }

        ObjectNameCollection GetRelationNames(XRControl control) {
            if (control == null)
                return null;
            // A report passed as the control is used itself; any other control is mapped to the
            // report that contains it. If neither gives a report, the result is null.
            XtraReportBase report = control as XtraReportBase ?? control.Report;
            if (report == null) return null;
            object dataSource = ReportHelper.GetEffectiveDataSource(report);
            string dataMember = report.DataMember;
            // The context is created per call and disposed when the method returns.
            using(DataContext context = new DataContext(true)) {
                // Only properties whose type is a list type are enumerated, so scalar fields of
                // the current data member never become candidates.
                PropertyDescriptorCollection properties = context.GetItemProperties(dataSource, dataMember, type => ListTypeHelper.IsListType(type));
                ObjectNameCollection names = new ObjectNameCollection();
                foreach (PropertyDescriptor property in properties) {
                    ObjectName objectName = XRDataContext.CreateObjectName(dataSource, dataMember, property.Name);
                    if (objectName != null) {
                        // A relation is kept only when its item type exposes at least one
                        // property, so lists with nothing to bind are skipped.
                        PropertyDescriptorCollection innerProperties = context.GetListItemProperties(dataSource, objectName.FullName);
                        if (innerProperties.Count > 0)
                            names.Add(objectName);
                    }
                }
                return names;
            }
        }
    }
}
