/*
 * Declares a one-value enum, PGToggleButtonTemplate, which can serve as a typed key distinct from
 * any string.
 */
using System.Windows.Controls;
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;
using DevExpress.Xpf.Reports.UserDesigner.Native.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public enum ReportDesignerNativeThemeKeys {
		PGToggleButtonTemplate
	}
}
