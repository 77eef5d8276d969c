/*
 * Small view-model types for the report designer's editors. A multi-binding converter builds the
 * drop-down list of bands that can be added, and BandDropDownItemModel describes one entry in it.
 * Two wrapper view models expose a designer document and a report diagram item to editor
 * templates. The converter gives each of its nine band kinds the same bound command, plus an icon
 * looked up from the band kind and the band type that BandFactory returns for it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Markup;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class AddBandsPopupItemsConverter : MarkupExtension, IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // Only UnsetValue leads to null here; any other value goes on to the Guard type checks
            // below.
            if(values.Any(x => x == DependencyProperty.UnsetValue))
                return null;
            var command = Guard.ArgumentMatchType<ICommand>(values[0], "values[0]");
            var selectedBand = Guard.ArgumentMatchType<BandDiagramItemBase>(values[1], "values[1]");
            // Entries run from top margin to bottom margin, and every entry carries the same
            // command instance.
            var result = new List<BandDropDownItemModel>() {
                new BandDropDownItemModel(BandKind.TopMargin, command, XRDiagramRoot.GetBandIcon(BandKind.TopMargin, BandFactory.GetBandType(BandKind.TopMargin))),
                new BandDropDownItemModel(BandKind.PageHeader, command, XRDiagramRoot.GetBandIcon(BandKind.PageHeader, BandFactory.GetBandType(BandKind.PageHeader))),
                new BandDropDownItemModel(BandKind.ReportHeader, command, XRDiagramRoot.GetBandIcon(BandKind.ReportHeader, BandFactory.GetBandType(BandKind.ReportHeader))),
                new BandDropDownItemModel(BandKind.GroupHeader, command, XRDiagramRoot.GetBandIcon(BandKind.GroupHeader, BandFactory.GetBandType(BandKind.GroupHeader))),
                new BandDropDownItemModel(BandKind.Detail, command, XRDiagramRoot.GetBandIcon(BandKind.Detail, BandFactory.GetBandType(BandKind.Detail))),
                new BandDropDownItemModel(BandKind.GroupFooter, command, XRDiagramRoot.GetBandIcon(BandKind.GroupFooter, BandFactory.GetBandType(BandKind.GroupFooter))),
                new BandDropDownItemModel(BandKind.ReportFooter, command, XRDiagramRoot.GetBandIcon(BandKind.ReportFooter, BandFactory.GetBandType(BandKind.ReportFooter))),
                new BandDropDownItemModel(BandKind.PageFooter, command, XRDiagramRoot.GetBandIcon(BandKind.PageFooter, BandFactory.GetBandType(BandKind.PageFooter))),
                new BandDropDownItemModel(BandKind.BottomMargin, command, XRDiagramRoot.GetBandIcon(BandKind.BottomMargin, BandFactory.GetBandType(BandKind.BottomMargin))),
            };
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Because ProvideValue returns the instance itself, XAML can use the converter directly as
        /// a markup extension.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }

    /// <summary>
    /// Immutable description of one band kind in the add-band drop-down: its kind, display name,
    /// icon and the command it invokes.
    /// </summary>
    public class BandDropDownItemModel : ImmutableObject {
        public BandDropDownItemModel(BandKind bandKind, ICommand command, ImageSource icon, string displayName = null) {
            BandKind = bandKind;
            // Without a display name, the enum name is used; for example, BandKind.GroupHeader
            // gives "GroupHeader".
            Name = displayName ?? BandKind.ToString();
            Command = command;
            Icon = icon;
        }
        public BandKind BandKind { get; private set; }
        public ICommand Command { get; private set; }
        public ImageSource Icon { get; private set; }
        public string Name { get; private set; }
    }

    /// <summary>
    /// Wraps the designer document for the bands collection editor; the reference is set once and
    /// never changes.
    /// </summary>
    public class BandsCollectionEditorViewModel : ImmutableObject {
        readonly ReportDesignerDocument document;
        public BandsCollectionEditorViewModel(ReportDesignerDocument document) {
            this.document = document;
        }
        public ReportDesignerDocument Document {
            get { return document; }
        }
    }

    public class ReportModelViewModel : ImmutableObject {
        readonly XtraReportDiagramItem reportModel;
        public ReportModelViewModel(XtraReportDiagramItem reportModel) {
            this.reportModel = reportModel;
        }
        public XtraReportDiagramItem ReportModel { get { return reportModel; } }
        /// <summary>
        /// Content returns the same item as ReportModel, so a content presenter bound to Content
        /// shows the report diagram item itself.
        /// </summary>
        public object Content { get { return this.ReportModel; } }
    }
}
