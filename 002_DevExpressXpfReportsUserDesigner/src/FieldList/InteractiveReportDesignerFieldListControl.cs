/*
 * Keeps the report designer's field list and its diagram selection in step in both directions.
 * When the field-list SelectedItem changes, the control selects the matching item in the owning
 * XRDiagramControl. When SelectedDiagramItem changes, it finds the field-list node for a
 * calculated field, a parameter or a control's data binding, and selects that node. For control
 * items the selection is set under selectionLocker, so OnSelectedItemChanged does not push it back
 * to the diagram. Control items also get a PropertyChanged handler, so a change in HasDataBindings
 * runs the lookup again.
 */
using ExpressionHelper = DevExpress.Mvvm.Native.ExpressionHelper;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using DevExpress.Data.Browsing;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Internal;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Data.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Native.Parameters;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList {
	public class InteractiveReportDesignerFieldListControl : ReportDesignerFieldListControl {
		public static readonly DependencyProperty ReportProperty;
		public static readonly DependencyProperty DiagramProperty;
		public static readonly DependencyProperty SelectedDiagramItemProperty;
		/// <summary>
		/// While this is locked, OnSelectedItemChanged skips selecting in the diagram; only the
		/// control-item branch of OnSelectedDiagramItemChanged locks it.
		/// </summary>
		readonly Locker selectionLocker = new Locker();

		static InteractiveReportDesignerFieldListControl() {
			DependencyPropertyRegistrator<InteractiveReportDesignerFieldListControl>.New()
				.Register(d => d.Report, out ReportProperty, null)
				.Register(d => d.Diagram, out DiagramProperty, null)
				.Register(d => d.SelectedDiagramItem, out SelectedDiagramItemProperty, null, d => d.OnSelectedDiagramItemChanged())
				.OverrideDefaultStyleKey();
		}

		/// <summary>
		/// Called through the SelectedItem change callback registered in the base class. If
		/// GetDiagramItem(Report) yields null, Do skips the call and the diagram selection stays as
		/// it was.
		/// </summary>
		protected override void OnSelectedItemChanged() {
			selectionLocker.DoIfNotLocked(() => {
				if(SelectedItem == null)
					return;
				var diagram = (XRDiagramControl)SelectedItem.Owner;
				if(diagram != null)
					SelectedItem.GetDiagramItem(Report).Do(x => diagram.SelectItem(x));
			});
		}
		protected override void OnPreviewKeyDown(KeyEventArgs e) {
			base.OnPreviewKeyDown(e);
			// Handled only for nodes that allow deletion. What gets deleted is the diagram's
			// PrimarySelection, not the node itself; e.Handled is set only when a delete happened.
			if(e.Key == Key.Delete){
				if (SelectedItem == null)
					return;
				if(SelectedItem.CanDeleteNode()) {
					var diagram = (XRDiagramControl)SelectedItem.Owner;
					((IReportExplorerItem)diagram.PrimarySelection).Delete();
					e.Handled = true;
				}				
			}
		}
		public XtraReport Report {
			get { return (XtraReport)GetValue(ReportProperty); }
			set { SetValue(ReportProperty, value); }
		}
		public IDiagramControl Diagram {
			get { return (IDiagramControl)GetValue(DiagramProperty); }
			set { SetValue(DiagramProperty, value); }
		}
		public DiagramItem SelectedDiagramItem {
			get { return (DiagramItem)GetValue(SelectedDiagramItemProperty); }
			set { SetValue(SelectedDiagramItemProperty, value); }
		}
		/// <summary>
		/// Returns early unless the item implements IXRDiagramItem and Diagram is set, because
		/// every branch needs the report model that Diagram supplies through RootItem.
		/// </summary>
		void OnSelectedDiagramItemChanged() {
			var selectedDiagramItem = SelectedDiagramItem as IXRDiagramItem;
			if(selectedDiagramItem == null || Diagram == null)
				return;
			XtraReportDiagramItem reportModel = ((XRDiagramControl)Diagram).RootItem;
			var calculatedFieldDiagramItem = selectedDiagramItem as CalculatedFieldDiagramItem;
			// First expands the data member node, then selects the field node beneath it. The path
			// is DataMember plus the field name, or the name alone when DataMember is empty. For
			// example, DataMember "Orders" and name "Total" give "Orders.Total". The return keeps
			// the control branch below from running.
			if(calculatedFieldDiagramItem != null) {
				IDataContainer calculatedReportItem = calculatedFieldDiagramItem.XRObject;
				FieldListNodeBase dataMemberNode = reportModel.FindDataMemberNode(calculatedReportItem.GetEffectiveDataSource(), calculatedReportItem.DataMember, false);
				if(dataMemberNode != null) {
					if(!dataMemberNode.IsExpanded)
						dataMemberNode.IsExpanded = true;
					SelectedItem = reportModel.FindDataMemberNode(calculatedReportItem.GetEffectiveDataSource(),
						string.IsNullOrEmpty(calculatedReportItem.DataMember) ? calculatedFieldDiagramItem.XRObject.Name :
						string.Format("{0}.{1}", calculatedReportItem.DataMember, calculatedFieldDiagramItem.XRObject.Name), false);
				}
				return;
			}
			var parameterDiagramItem = selectedDiagramItem as ParameterDiagramItem;
			if(parameterDiagramItem != null) {
				Parameter parameter = parameterDiagramItem.XRObject;
				IEnumerable<FieldListNodeBase> fieldListNodes = reportModel.FieldListNodes;
				// Single throws if no root node, or more than one, has a data source whose exact
				// type is ParametersDataSource.
				object parametersDataSource = fieldListNodes.Select(a => a.DataSource).Where(a => a.GetType() == typeof(ParametersDataSource)).Single();
				BindingData parameterData = new BindingData(parametersDataSource, parameterDiagramItem.XRObject.Name);
				var parameterDataPathProvider = new BindingDataHierarchicalPathProvider();
				// Walks the node tree through each node's BindingData and Children and matches a
				// node whose BindingData equals (parameters source, parameter name). No return
				// follows this branch, so execution goes on to the control check below.
				var locator = new HierarchicalDataLocator(fieldListNodes, "BindingData", "Children", null, parameterDataPathProvider);
				FieldListNodeBase parameterNodeToSelect = locator.FindItemByValue(parameterData) as FieldListNodeBase;
				if(parameterNodeToSelect != null)
					SelectedItem = parameterNodeToSelect;
			}
			var diagramItem = SelectedDiagramItem as XRControlDiagramItem;
			if(diagramItem != null) {
				// Removing the handler before adding it leaves exactly one subscription when the
				// same item is selected again.
				diagramItem.PropertyChanged -= OnDataBindingChanged;
				diagramItem.PropertyChanged += OnDataBindingChanged;
				// The report's binding mode decides whether the source and member come from
				// expression bindings or from the older DataBindings collection.
				var binding = reportModel.DataBindingMode.HasExpressions() ? GetDataPairFromExpressions(diagramItem.XRObject) : GetDataPairFromBinding(diagramItem.XRObject);
				// With a complete binding, every ancestor is expanded so the node is visible
				// before it is selected. Otherwise the first root node is selected, or null if
				// there are none.
				if(binding != null && binding.Source != null && binding.Member != null) {
					FieldListNodeBase dataBindingNode = reportModel.FindDataMemberNode(binding.Source, binding.Member, false);
					if(dataBindingNode != null) {
						ExpandToRootNode(dataBindingNode.Parent);
						selectionLocker.DoLockedAction(() => SelectedItem = dataBindingNode);
					}
				} else
					selectionLocker.DoLockedAction(() => SelectedItem = reportModel.FieldListNodes.FirstOrDefault());
			}
		}
		/// <summary>
		/// Uses the expression for the default bindable property, or else the first expression. The
		/// first column name wins over any parameter name. A column is joined to the report's
		/// DataMember, so "Orders" and column "ProductName" give "Orders.ProductName". A parameter
		/// resolves against the root report's ParametersDataSource. Returns null when neither kind
		/// of name is found.
		/// </summary>
		DataPair GetDataPairFromExpressions(XRControl control) {
			if(control == null || !control.ExpressionBindings.Any())
				return null;
			string propertyName = control.GetDefaultBindablePropertyName();
			var expression = (control.ExpressionBindings.FirstOrDefault(item => item.PropertyName == propertyName) ?? control.ExpressionBindings[0]);
			var extractor = new CriteriaNameExtractor(expression.Expression);
			string[] columnNames = extractor.GetColumnNames();
			string[] parameterNames = extractor.GetParameterNames();
			if(columnNames.Any())
				return new DataPair(GetDataSource(control.Report), BindingHelper.JoinStrings(".", control.Report.DataMember, columnNames[0]));
			if(parameterNames.Any())
				return new DataPair(control.RootReport.ParametersDataSource, parameterNames[0]);
			return null;
		}
		object GetDataSource(XtraReportBase report) {
			if(report == null)
				return null;
			return report.GetEffectiveDataSource();
		}
		/// <summary>
		/// Bands skip their own bindings. For other controls the binding of the default property,
		/// or else the first binding, is used, with the report's effective source when the binding
		/// has none. Otherwise the control itself, if it is a report, or its report supplies the
		/// source and DataMember.
		/// </summary>
		DataPair GetDataPairFromBinding(XRControl control) {
			if(!(control is Band) && control.DataBindings.Any()) {
				XRBinding binding = control.DataBindings[control.GetDefaultBindablePropertyName()] ?? control.DataBindings[0];
				if(binding != null)
					return new DataPair(binding.With(x => (object)x.DataSource) ?? control.Report.GetEffectiveDataSource(), binding.DataMember);
			}
			XtraReportBase report = control as XtraReportBase ?? control.Report;
			return GetReportDataPair(report);
		}
		DataPair GetReportDataPair(XtraReportBase report) {
			if(report != null)
				return new DataPair(report.GetEffectiveDataSource(), report.DataMember);
			return null;
		}
		/// <summary>
		/// Only a change of HasDataBindings re-syncs the field list; other property changes are
		/// ignored.
		/// </summary>
		void OnDataBindingChanged(object sender, PropertyChangedEventArgs e) {
			if(e.PropertyName == ExpressionHelper.GetPropertyName<XRControlDiagramItem, bool>(x => x.HasDataBindings))
				OnSelectedDiagramItemChanged();
		}
		/// <summary>
		/// Expands the node and then each ancestor, recursing until Parent is null.
		/// </summary>
		static void ExpandToRootNode(FieldListNodeBase node) {
			if(node != null) {
				node.IsExpanded = true;
				ExpandToRootNode(node.Parent);
			}
		}
	}
}
