/*
 * Base field-list control exposing a border flag, the root Nodes and the SelectedItem. A change to
 * SelectedItem calls the virtual OnSelectedItemChanged, which does nothing here. The interactive
 * subclass overrides it to select the matching diagram item.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList {
	public class ReportDesignerFieldListControl : Control {
		public static readonly DependencyProperty ShowBorderProperty;
		public static readonly DependencyProperty SelectedItemProperty;
		public static readonly DependencyProperty NodesProperty;

		static ReportDesignerFieldListControl() {
			DependencyPropertyRegistrator<ReportDesignerFieldListControl>.New()
				.Register(d => d.ShowBorder, out ShowBorderProperty, false)
				.Register(d => d.SelectedItem, out SelectedItemProperty, null, d => d.OnSelectedItemChanged())
				.Register(d => d.Nodes, out NodesProperty, null)
				.OverrideDefaultStyleKey();
		}
		public bool ShowBorder {
			get { return (bool)GetValue(ShowBorderProperty); }
			set { SetValue(ShowBorderProperty, value); }
		}
		public FieldListNodeBase SelectedItem {
			get { return (FieldListNodeBase)GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}
		public IEnumerable<FieldListNodeBase> Nodes {
			get { return (IEnumerable<FieldListNodeBase>)GetValue(NodesProperty); }
			set { SetValue(NodesProperty, value); }
		}
		/// <summary>
		/// Runs after each SelectedItem change, including a change to null; overrides must handle
		/// null.
		/// </summary>
		protected virtual void OnSelectedItemChanged() {}
	}
}
