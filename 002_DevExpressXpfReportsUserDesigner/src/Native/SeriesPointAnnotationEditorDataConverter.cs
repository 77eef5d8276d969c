/*
 * Combines the report diagram item and the current diagram selection into an immutable EditorData
 * for editing a series point's annotations. Any null or unset input gives null, so the editor gets
 * nothing until both bindings have values. The selected series point item and the selection's
 * Annotations collection model are looked up inside a try block. If either lookup throws, the part
 * not yet obtained stays null, but EditorData is still built with the report item.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraCharts;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SeriesPointAnnotationEditorDataConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			// UnsetValue arrives while a source binding has not resolved yet.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return null;
			// values[0] must be the report item and values[1] the selection. These casts sit
			// outside the try block and throw on a mismatch.
			var reportDiagramItem = (XtraReportDiagramItem)values[0];
			var selection = (SelectionModel<DiagramItem>)values[1];
			ChartSeriesPointDiagramItem selectedComponent = null;
			CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem> annotations = null;
			try {
				// This cast throws when the selection isn't a single series point, which leaves
				// both fields null.
				selectedComponent = (ChartSeriesPointDiagramItem)MultiModelExtensions.GetUnderlyingItem(selection);
				annotations = (CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem>)selection.GetPropertyValueCore((SeriesPoint x) => x.Annotations);
			} catch {
			}
			return new EditorData(reportDiagramItem, selectedComponent, annotations);
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}

		/// <summary>
		/// This holds the report item, the selected point item and the annotations model. A null
		/// component or model means the lookup failed.
		/// </summary>
		class EditorData : ImmutableObject {
			private readonly XtraReportDiagramItem reportDiagramItem;
			private readonly ChartSeriesPointDiagramItem selectedComponent;
			private readonly CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem> value;

			public EditorData(XtraReportDiagramItem reportDiagramItem, ChartSeriesPointDiagramItem selectedComponent, CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem> value) {
				this.reportDiagramItem = reportDiagramItem;
				this.selectedComponent = selectedComponent;
				this.value = value;
			}

			public XtraReportDiagramItem ReportDiagramItem { get { return reportDiagramItem; } }
			public ChartSeriesPointDiagramItem SelectedComponent { get { return selectedComponent; } }
			public CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem> Value { get { return value; } }
		}
	}

	public class SeriesPointAnnotationEditorDataConverterExtension : MarkupExtension {
		public override object ProvideValue(System.IServiceProvider serviceProvider) {
			return new SeriesPointAnnotationEditorDataConverter();
		}
	}
}
