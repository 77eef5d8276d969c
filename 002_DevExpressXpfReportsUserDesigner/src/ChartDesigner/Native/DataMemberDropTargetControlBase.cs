/*
 * Provides the shared drag-and-drop behavior for the chart designer's data member targets. During
 * DragOver the control checks whether the dragged BindingData matches the allowed scale types and
 * records the result in allowDrop. Drop reads that flag, and DoDropAction checks again before
 * writing the member. Writing goes through an undoable diagram transaction that calls the
 * subclass's UpdateDataMember on the edited series. Changes to the selected model or chart item
 * refresh Text and IsDataMemberSet. Changes to the report model rebuild the data context used for
 * the scale type checks.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Utils;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Diagram.Themes;
	using DevExpress.Xpf.Printing.NativeBricks;
	using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner;
	using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Localization;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters;
	using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
	using DevExpress.Xpf.Reports.UserDesigner.Services;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.XREditors;
	using DevExpress.XtraCharts;
	using DevExpress.XtraCharts.Native;
	using DevExpress.XtraCharts.Printing;
	using DevExpress.XtraCharts.Wizard;
	using DevExpress.XtraReports.UI;
	using DataContext = DevExpress.Data.Browsing.DataContext;
	using XRDataContextBase = DevExpress.XtraReports.Native.Data.XRDataContextBase;
	/// <summary>
	/// Subclasses supply the member getter, the writer, the display text and, optionally, the
	/// allowed scale types.
	/// </summary>
	public abstract class DataMemberDropTargetControlBase : Control, IBindingDataDroppable {
		/// <summary>
		/// Turns dropped BindingData into the field name string stored on the series.
		/// </summary>
		private readonly SeriesFieldNamePropertyConverter seriesFieldNamePropertyConverter;
		/// <summary>
		/// Built from the report's calculated fields. It is replaced only when a non-null report
		/// model is assigned; until then it is null.
		/// </summary>
		private XRDataContextBase xrDataContext;
		/// <summary>
		/// Result of the most recent DragOver, read by the Drop handler.
		/// </summary>
		private bool allowDrop;
		#region static
		public static readonly DependencyProperty TextProperty;
		public static readonly DependencyProperty IsHotProperty;
		public static readonly DependencyProperty IsDataMemberSetProperty;
		public static readonly DependencyProperty SelectedModelProperty;
		public static readonly DependencyProperty ChartDesignerReportModelProperty;
		public static readonly DependencyProperty DesignerXRChartDiagramItemProperty;
		/// <summary>
		/// The SelectedModel and chart item callbacks refresh the display. The report model
		/// callback rebuilds the data context.
		/// </summary>
		static DataMemberDropTargetControlBase() {
			DependencyPropertyRegistrator<DataMemberDropTargetControlBase>.New()
			.Register(d => d.Text, out TextProperty)
			.Register(d => d.IsHot, out IsHotProperty)
			.Register(d => d.IsDataMemberSet, out IsDataMemberSetProperty)
			.Register(d => d.SelectedModel, out SelectedModelProperty, null, d => { d.UpdateControlState(); })
			.Register(d => d.ChartDesignerReportModel, out ChartDesignerReportModelProperty, null, d => { d.OnChartDesignerReportModelChanged(); })
			.Register(d => d.DesignerXRChartDiagramItem, out DesignerXRChartDiagramItemProperty, null, d => { d.UpdateControlState(); })
			.OverrideDefaultStyleKey();
		}
		#endregion
		public String Text {
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}
		public bool IsHot {
			get { return (bool)GetValue(IsHotProperty); }
			set { SetValue(IsHotProperty, value); }
		}
		public bool IsDataMemberSet {
			get { return (bool)GetValue(IsDataMemberSetProperty); }
			set { SetValue(IsDataMemberSetProperty, value); }
		}
		public IXRDiagramItem SelectedModel {
			get { return (IXRDiagramItem)GetValue(SelectedModelProperty); }
			set { SetValue(SelectedModelProperty, value); }
		}
		public XtraReportDiagramItem ChartDesignerReportModel {
			get { return (XtraReportDiagramItem)GetValue(ChartDesignerReportModelProperty); }
			set { SetValue(ChartDesignerReportModelProperty, value); }
		}
		public DesignerXRChartDiagramItem DesignerXRChartDiagramItem {
			get { return (DesignerXRChartDiagramItem)GetValue(DesignerXRChartDiagramItemProperty); }
			set { SetValue(DesignerXRChartDiagramItemProperty, value); }
		}
		public event EventHandler ControlStateUpdated;
		/// <summary>
		/// Handlers are wired here, so every subclass gets the same drag behavior.
		/// </summary>
		protected DataMemberDropTargetControlBase() {
			DragOver += DataMemberDropTargetControl_DragOver;
			DragLeave += DataMemberDropTargetControl_DragLeave;
			Drop += (s, e) => {
				// Relies on DragOver having run for this drag. DoDropAction still checks the field
				// again.
				if (allowDrop) {
					((IBindingDataDroppable)this).DoDropAction((BindingData)e.Data.GetData(typeof(BindingData)));
				}
				// Marked handled even when the drop is refused, so the event does not bubble to
				// parent elements.
				e.Handled = true; 
			};
			seriesFieldNamePropertyConverter = new SeriesFieldNamePropertyConverter();
		}
		/// <summary>
		/// Without a chart item, GetText and GetEditingSeries would have nothing to read, so the
		/// update is skipped.
		/// </summary>
		public void UpdateControlState() {
			if(DesignerXRChartDiagramItem == null)
				return;
			Text = GetText();
			IsDataMemberSet = GetIsDataMemberSet();
		}
		protected abstract bool GetIsDataMemberSet();
		protected abstract string GetText();
		/// <summary>
		/// With a series item selected, edits go to that series. Otherwise they go to the chart's
		/// SeriesTemplate, which applies to generated series.
		/// </summary>
		protected SeriesBase GetEditingSeries() {
			var selectedSeriesItem = SelectedModel as ChartDesignerSeriesBaseDiagramItem;
			return selectedSeriesItem == null ? DesignerXRChartDiagramItem.XRObject.SeriesTemplate : selectedSeriesItem.XRObject;
		}
		/// <summary>
		/// Converts the dropped field to a member name. It then runs an undo-aware transaction: the
		/// first lambda applies the new value, and the second restores the old value through the
		/// same UpdateDataMember.
		/// </summary>
		protected virtual void SetBindingData(BindingData bindingData) {
			SeriesBase series = GetEditingSeries();
			var currentValue = (string)seriesFieldNamePropertyConverter.ConvertBack(bindingData, series);
			SelectionActions.Execute((IDiagramControl)DesignerXRChartDiagramItem.GetDiagram(), transaction =>
			transaction.Execute(currentValue,
				newValue => UpdateDataMember(newValue, series),
				oldValue => UpdateDataMember(oldValue, series)),
				TransactionContext.Undo,
				null,
				true,
				null
				);
		}
		/// <summary>
		/// A Series with its own DataSource is bound against that source. Otherwise the chart's
		/// effective data source is used, and a null member becomes an empty string in that branch
		/// only.
		/// </summary>
		internal virtual BindingData GetBindingData() {
			SeriesBase series = GetEditingSeries();
			if(series is Series && ((Series)series).DataSource != null) {
				return new BindingData(((Series)series).DataSource, GetDataMember());
			}
			return new BindingData(((DevExpress.Data.IDataContainerBase2)DesignerXRChartDiagramItem.XRObject).GetEffectiveDataSource(), GetDataMember() ?? string.Empty);
		}
		internal abstract string GetDataMember();
		/// <summary>
		/// An empty list accepts anything. A list containing Auto also accepts anything without a
		/// check. Otherwise the field must pass BindingHelper.CheckDataMember for at least one
		/// listed type. For example, with {Numerical, Qualitative}, a field failing Numerical but
		/// passing Qualitative is accepted.
		/// </summary>
		protected bool AllowDrow(BindingData bindingData) {
			if(!AllowedScaleTypes.Any()) {
				return true;
			}
			foreach(var type in AllowedScaleTypes) {
				if(type == ScaleType.Auto || BindingHelper.CheckDataMember((DataContext)xrDataContext, bindingData.Source, bindingData.Member, type, false)) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Produces "label (member)", and uses the localized no-data text in place of a null or
		/// empty member.
		/// </summary>
		protected static string GetControlText(ReportDesignerStringId stringId, string dataMember) {
			return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(stringId), string.IsNullOrEmpty(dataMember) ? ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_DataTab_NoDataTargetControlText) : dataMember);
		}
		/// <summary>
		/// The base default is {Auto}, which accepts any field.
		/// </summary>
		protected virtual ScaleType[] AllowedScaleTypes {
			get { return new ScaleType[] { ScaleType.Auto }; }
		}
		private void OnChartDesignerReportModelChanged() {
			if(ChartDesignerReportModel != null) {
				xrDataContext = new DevExpress.XtraReports.Native.Data.XRDataContextBase(ChartDesignerReportModel.XRObject.CalculatedFields);
			}
		}
		/// <summary>
		/// A drag that starts from this same control is refused. Move marks an accepted drop and
		/// Link a refused one. IsHot drives the highlight.
		/// </summary>
		private void DataMemberDropTargetControl_DragOver(object sender, DragEventArgs e) {
			var source = e.Data.GetData("DragSource");
			var bindingData = (BindingData)e.Data.GetData(typeof(BindingData));
			if(source != this && AllowDrow(bindingData)) {
				allowDrop = true;
				IsHot = true;
				e.Effects = DragDropEffects.Move;
			} else {
				allowDrop = false;
				IsHot = false;
				e.Effects = DragDropEffects.Link;
			}
			e.Handled = true;
		}
		private void DataMemberDropTargetControl_DragLeave(object sender, DragEventArgs e) {
			IsHot = false;
		}
		/// <summary>
		/// Entry point for both the Drop event and other callers of the interface. It refreshes WPF
		/// command states, clears the highlight, redraws the text and raises ControlStateUpdated
		/// after the write.
		/// </summary>
		void IBindingDataDroppable.DoDropAction(BindingData bindingData) {
			if(DesignerXRChartDiagramItem == null)
				return;
			if(!AllowDrow(bindingData))
				return;
			SetBindingData(bindingData);
			CommandManager.InvalidateRequerySuggested();
			IsHot = false;
			UpdateControlState();
			if(ControlStateUpdated != null) {
				ControlStateUpdated(this, EventArgs.Empty);
			}
		}
		protected abstract string UpdateDataMember(string value, SeriesBase series);
	}
}
