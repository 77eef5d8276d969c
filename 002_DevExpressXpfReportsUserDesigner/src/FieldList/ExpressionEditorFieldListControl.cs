/*
 * A templated WPF control that exposes these values as dependency properties so its template can
 * bind them to the tree it contains: a set of field-list nodes, click and double-click commands
 * that take a node, the selected node and a child-node selector. Once the template is applied, the
 * template part named "PART_TreeList" is kept for internal use.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList {
	public class ExpressionEditorFieldListControl : Control {
		public static readonly DependencyProperty NodesProperty;
		public static readonly DependencyProperty NodesDoubleClickCommandProperty;
		public static readonly DependencyProperty NodesClickCommandProperty;
		public static readonly DependencyProperty SelectedItemProperty;
		public static readonly DependencyProperty ChildNodesSelectorProperty;
		internal ReportDesignerFieldListControl TreeList { get; private set; }
		/// <summary>
		/// All five properties are registered with null defaults. The default style key is
		/// overridden, so the control's template comes from a theme style keyed to this type.
		/// </summary>
		static ExpressionEditorFieldListControl() {
			DependencyPropertyRegistrator<ExpressionEditorFieldListControl>.New()
				.Register(d => d.Nodes, out NodesProperty, null)
				.Register(d => d.NodesDoubleClickCommand, out NodesDoubleClickCommandProperty, null)
				.Register(d => d.NodesClickCommand, out NodesClickCommandProperty, null)
				.Register(d => d.SelectedItem, out SelectedItemProperty, null)
				.Register(d => d.ChildNodesSelector, out ChildNodesSelectorProperty, null)
				.OverrideDefaultStyleKey();
		}
		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			// Because the lookup uses "as", TreeList stays null when the template has no part with
			// this name or the part is not a ReportDesignerFieldListControl. Internal code that
			// reads it before the template is applied also gets null.
			TreeList = this.GetTemplateChild("PART_TreeList") as ReportDesignerFieldListControl;
		}
		public IEnumerable<FieldListNodeBase> Nodes {
			get { return (IEnumerable<FieldListNodeBase>)GetValue(NodesProperty); }
			set { SetValue(NodesProperty, value); }
		}
		public ICommand<FieldListNodeBase> NodesDoubleClickCommand {
			get { return (ICommand<FieldListNodeBase>)GetValue(NodesDoubleClickCommandProperty); }
			set { SetValue(NodesDoubleClickCommandProperty, value); }
		}
		public ICommand<FieldListNodeBase> NodesClickCommand {
			get { return (ICommand<FieldListNodeBase>)GetValue(NodesClickCommandProperty); }
			set { SetValue(NodesClickCommandProperty, value); }
		}
		public FieldListNodeBase SelectedItem {
			get { return (FieldListNodeBase)GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}
		public IChildNodesSelector ChildNodesSelector {
			get { return (IChildNodesSelector)GetValue(ChildNodesSelectorProperty); }
			set { SetValue(ChildNodesSelectorProperty, value); }
		}
	}
}
