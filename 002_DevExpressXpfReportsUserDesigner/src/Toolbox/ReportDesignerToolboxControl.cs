/*
 * Toolbox control that shows a list of tools and tracks the selected one; its default style key is
 * overridden so a theme style supplies the template.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Toolbox {
	public class ReportDesignerToolboxControl : Control {
		public static readonly System.Windows.DependencyProperty ToolsProperty;
		public static readonly System.Windows.DependencyProperty SelectedToolProperty;
		static ReportDesignerToolboxControl() {
			DependencyPropertyRegistrator<ReportDesignerToolboxControl>.New()
				.Register(d => d.Tools, out ToolsProperty, (IEnumerable<ToolViewModel>)null)
				.Register(d => d.SelectedTool, out SelectedToolProperty, (ToolViewModel)null, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
				.OverrideDefaultStyleKey();
		}
		public IEnumerable<ToolViewModel> Tools {
			get { return (IEnumerable<ToolViewModel>)GetValue(ToolsProperty); }
			set { SetValue(ToolsProperty, value); }
		}
		public ToolViewModel SelectedTool {
			get { return (ToolViewModel)GetValue(SelectedToolProperty); }
			set { SetValue(SelectedToolProperty, value); }
		}
	}
}
