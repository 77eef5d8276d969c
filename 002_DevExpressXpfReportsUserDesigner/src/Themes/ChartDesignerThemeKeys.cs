/*
 * Lists three chart designer popup template keys, implicitly numbered 0 to 2.
 */
using System.Windows;
namespace DevExpress.Xpf.Reports.UserDesigner.Themes {
	public enum ChartDesignerThemeKeys {
		PopupAddAnnotationTemplate,
		PopupAddIndicatorTemplate,
		PopupAddSeriesTemplate
	}
}
