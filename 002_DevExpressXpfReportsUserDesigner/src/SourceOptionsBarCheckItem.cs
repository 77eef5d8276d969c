/*
 * Bar check item whose checked state follows one named property of the selection's source options
 * in the designer document, bound one way. The binding exists only while the item is visible and
 * PropertyName is not blank, and is cleared otherwise. Both the visibility change override and the
 * PropertyName change callback run this check again.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using System.Windows;
using System.Windows.Data;
namespace DevExpress.Xpf.Reports.UserDesigner {
	public class SourceOptionsBarCheckItem:BarCheckItem {
		public static readonly DependencyProperty PropertyNameProperty;
		static SourceOptionsBarCheckItem() {
			DependencyPropertyRegistrator<SourceOptionsBarCheckItem>.New()
				.Register(d => d.PropertyName, out PropertyNameProperty, (string)null, d => d.PropertyName.Do(x => d.OnIsVisibleChangedCore()));
		}
		public string PropertyName {
			get { return (string)GetValue(PropertyNameProperty); }
			set { SetValue(PropertyNameProperty, value); }
		}
		protected override void OnIsVisibleChanged(bool oldValue, bool newValue) {
			base.OnIsVisibleChanged(oldValue, newValue);
			OnIsVisibleChangedCore();
		}
		void OnIsVisibleChangedCore() {
			if(IsVisible && !string.IsNullOrWhiteSpace(PropertyName)) {
				// The path starts at the templated parent's Document property, given as (0), then
				// goes through Diagram.SelectionModel.SourceOptions. For a PropertyName of "X" the
				// path text is "(0).Diagram.SelectionModel.SourceOptions.X".
				string diagramLeftHandSideStringWithModifiedDiagram = string.Format("(0).Diagram.SelectionModel.SourceOptions.{0}", PropertyName);
				Binding binding = new Binding() {
					Path = new PropertyPath(diagramLeftHandSideStringWithModifiedDiagram, ReportDesigner.DocumentProperty, PropertyNameProperty),
					RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent),
					Mode = BindingMode.OneWay
				};
				SetBinding(IsCheckedProperty, binding);
			} else {
				// A hidden or unnamed item drops the binding, so IsChecked no longer follows the
				// document.
				BindingOperations.ClearBinding(this, IsCheckedProperty);
			}
		}
	}
}
