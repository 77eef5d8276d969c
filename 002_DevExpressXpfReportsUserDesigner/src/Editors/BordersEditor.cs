/*
 * Borders property editor that adds only its own default style key to the BordersUITypeEditor
 * behaviour.
 */
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class BordersEditor : BordersUITypeEditor {
		static BordersEditor() {
			DependencyPropertyRegistrator<BordersEditor>.New()
				.OverrideDefaultStyleKey();
		}
		public BordersEditor() {
		}
	}
}
