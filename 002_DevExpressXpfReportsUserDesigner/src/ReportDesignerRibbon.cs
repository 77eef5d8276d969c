/*
 * An attached DocumentSelector property for ribbon elements that also maintains the selector's
 * back-reference to the ribbon. On change, the old selector's Ribbon is set to null and the new
 * selector's Ribbon is set to the element.
 */
using System.Windows;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
namespace DevExpress.Xpf.Reports.UserDesigner {
	public abstract class ReportDesignerRibbon {
		public static readonly DependencyProperty DocumentSelectorProperty;
		static ReportDesignerRibbon() {
			DependencyPropertyRegistrator<ReportDesignerRibbon>.New()
				.RegisterAttached<DependencyObject, ReportDesignerDocumentSelector>(
					d => GetDocumentSelector(d), out DocumentSelectorProperty, null, OnDocumentSelectorChanged);
		}
		public static ReportDesignerDocumentSelector GetDocumentSelector(DependencyObject d) {
			return (ReportDesignerDocumentSelector)d.GetValue(DocumentSelectorProperty);
		}
		public static void SetDocumentSelector(DependencyObject d, ReportDesignerDocumentSelector e) {
			d.SetValue(DocumentSelectorProperty, e);
		}
		static void OnDocumentSelectorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var oldDocumentSelector = (ReportDesignerDocumentSelector)e.OldValue;
			var documentSelector = (ReportDesignerDocumentSelector)e.NewValue;
			// If one selector is set on two elements, its Ribbon points to the one set most
			// recently. Removing it from either element clears Ribbon, even though the other
			// element still refers to the selector.
			if(oldDocumentSelector != null) {
				oldDocumentSelector.Ribbon = null;
			}
			if(documentSelector != null) {
				documentSelector.Ribbon = d;
			}
		}
	}
}
