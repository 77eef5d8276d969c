/*
 * Supplies tree-list children for query items. A MasterDetailQueryInfo yields only its checked
 * relations; any other item yields null through With, so it gets no children.
 */
using System;
using DevExpress.Mvvm.Native;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	public class QueriesChildNodeSelector : System.Windows.Markup.MarkupExtension, DevExpress.Xpf.Grid.IChildNodesSelector {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		public System.Collections.IEnumerable SelectChildren(object item) {
			return (item as DevExpress.XtraReports.Wizards.MasterDetailQueryInfo)
				.With(x => x.Relations.Where(r => r.Checked));
		}
	}
}
