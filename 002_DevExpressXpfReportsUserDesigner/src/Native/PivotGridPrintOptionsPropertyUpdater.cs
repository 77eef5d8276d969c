/*
 * Keeps a bar item's checked state in step with one print option of the selected pivot grids. When
 * SelectionModel is set, the previous model is unsubscribed and IsChecked is recomputed. If every
 * selected item is a pivot grid or a pivot grid field, the behavior also subscribes to the
 * selection's change notifications so that it recomputes later. PropertyName picks the option,
 * read by reflection from each grid's print options. IsChecked is true only when every selected
 * grid has that option on. On attach, the bar item's IsChecked or EditValue is bound one way to
 * this IsChecked.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UI.PivotGrid;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class PivotGridPrintOptionsPropertyUpdater : Behavior<DevExpress.Xpf.Bars.BarItem> {
		public static readonly DependencyProperty SelectionModelProperty;

		public SelectionModel<IDiagramItem> SelectionModel {
			get { return (SelectionModel<IDiagramItem>)GetValue(SelectionModelProperty); }
			set { SetValue(SelectionModelProperty, value); }
		}
		public bool IsChecked { get; private set; }
		public string PropertyName { get; set; }
		static PivotGridPrintOptionsPropertyUpdater() {
			DependencyPropertyRegistrator<PivotGridPrintOptionsPropertyUpdater>.New()
			.Register(d => d.SelectionModel, out SelectionModelProperty, (SelectionModel<IDiagramItem>)null,
				(d, o, n) => d.OnSelectionChanged(o));
		}

		void OnSelectionChanged(SelectionModel<IDiagramItem> oldValue) {
			oldValue.Do(x => { x.PropertyChanged -= OnPropertyChanged; });
			if(SelectionModel != null) {
				UpdateValue();
				// Only a selection made up entirely of pivot items is subscribed; a mixed
				// selection gets one UpdateValue call and no further updates.
				if(SelectionModel.GetAllUnderlyingItems().All(x => x is XRPivotGridDiagramItem || x is XRPivotGridFieldDiagramItem)) {
					SelectionModel.PropertyChanged += OnPropertyChanged;
				}
			}
		}
		void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			UpdateValue();
		}
		void UpdateValue() {
			// Starts as null so that the first pivot sets the value and later ones are ANDed into
			// it. With no pivots it stays null and IsChecked becomes false, so true, true, false
			// gives false.
			bool? value = null;
			var pivots = GetPivotItems();
			pivots.ForEach(x => {
				if(value == null) value = GetValue(x.XRObject.OptionsPrint);
				else value = value.Value && GetValue(x.XRObject.OptionsPrint);
			});
			IsChecked = value.HasValue && value.Value;
			// Raised by name so that the one-way bindings set up in OnAttached refresh.
			RaisePropertyChanged("IsChecked");
		}
		bool GetValue(XRPivotGridOptionsPrint options) {
			// The option is looked up by name, so PropertyName must match a property of
			// XRPivotGridOptionsPrint.
			PropertyInfo info = options.GetType().GetProperty(PropertyName);
			object value = info.GetValue(options, null);
			if(value is DevExpress.Utils.DefaultBoolean)
				return ((DevExpress.Utils.DefaultBoolean)value).ToBoolean(true);
			if(value is bool)
				return (bool)value;
			return false;
		}
		IEnumerable<XRPivotGridDiagramItem> GetPivotItems() {
			List<XRPivotGridDiagramItem> pivots = new List<XRPivotGridDiagramItem>();
			IEnumerable<DiagramItem> list = SelectionModel.GetAllUnderlyingItems().Cast<DiagramItem>();
			// A mixed selection yields an empty list, which makes UpdateValue report false.
			if(!list.All(x=>x is XRPivotGridDiagramItem || x is XRPivotGridFieldDiagramItem))
				return pivots;
			list.ForEach(x => {
				// A field item is mapped to its owning pivot grid, so two fields of one grid add
				// that grid twice; duplicates don't change the AND result.
				XRPivotGridDiagramItem item = XRPivotGridDiagramItem.GetPivotGridItem(x);
				pivots.Add(item);
			});
			return pivots;
		}
		#region Behavior overrides
		protected override void OnAttached() {
			base.OnAttached();
			if (AssociatedObject is BarCheckItem) AssociatedObject.SetBinding(BarCheckItem.IsCheckedProperty, new Binding("IsChecked") { Source=this, Mode = BindingMode.OneWay });
			else if (AssociatedObject is BarEditItem)AssociatedObject.SetBinding(BarEditItem.EditValueProperty, new Binding("IsChecked") { Source = this, Mode = BindingMode.OneWay });
		}
		protected override void OnDetaching() {
			if (AssociatedObject is BarCheckItem)BindingOperations.ClearBinding(AssociatedObject, BarCheckItem.IsCheckedProperty);
			else if (AssociatedObject is BarEditItem)BindingOperations.ClearBinding(AssociatedObject, BarEditItem.EditValueProperty);
			base.OnDetaching();
		}
		#endregion
	}
}
