/*
 * Holds the state of a report wizard page that maps report template fields to data: the template
 * fields to map and a field-list tree built from one data source. A caller supplies the fields
 * through FillTemplateFields and the data through SetDataSource. Each of these assigns a property
 * whose setter raises change notification, so a bound view refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.Wizards.Templates;
using DevExpress.XtraReports.Wizards.Views;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    [POCOViewModel]
    public class MapReportTemplateFieldsPage : WizardPageBase, IMapReportTemplateFieldsPageView, IReportWizardPage {
        public override string Description {
            get { return ReportDesignerStringId.ReportWizard_MapReportTemplateFields_Description.GetString(); }
        }
        public object DataSource { get; private set; }
        public IEnumerable<FieldListNodeBase> Nodes { 
            get { return nodes; }
            private set { SetProperty(ref nodes, value, () => Nodes); }
        }
        public IEnumerable<TemplateField> TemplateFields { 
            get { return templateFields; }
            set { SetProperty(ref templateFields, value, () => TemplateFields); } 
        }
        IEnumerable<FieldListNodeBase> nodes;
        IEnumerable<TemplateField> templateFields;
        public void FillTemplateFields(IEnumerable<TemplateField> templateFields) {
            this.TemplateFields = templateFields;
        }
        /// <summary>
        /// Builds the tree from a provider that yields only the given data source. When dataMember
        /// is non-empty, it prunes the children of the single root so only members whose DataMember
        /// equals it remain: for children Orders and Customers with dataMember Orders, only Orders
        /// stays. Single throws if there are zero or several roots.
        /// </summary>
        public void SetDataSource(object dataSource, string dataSourceName, string dataMember) {
            this.DataSource = dataSource;
            IEnumerable<FieldListNodeBase> dataNodes = FieldListDataSource.GetDataSourceNodes(null, null, () => DataSource.Yield());
            if(!string.IsNullOrEmpty(dataMember)) {
                System.Collections.IList dataMemberNodes = dataNodes.Single().Children as System.Collections.IList;
                // ToArray takes a snapshot, so removing from the live list does not disturb the
                // enumeration.
                dataMemberNodes.Cast<FieldListNodeBase>().ToArray().ForEach(x => {
                    if(x.DataMember != dataMember) dataMemberNodes.Remove(x);
                });
            }
            this.Nodes = dataNodes;
        }
    }
}
