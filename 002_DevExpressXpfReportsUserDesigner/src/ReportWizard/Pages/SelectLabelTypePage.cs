/*
 * View model for the wizard page where the user picks a label product and its label details. The
 * other side of ISelectLabelTypePageView fills the available lists through the interface and
 * subscribes to the two change events. The POCO view model calls OnSelectedProductChanged and
 * OnSelectedDetailsChanged when the matching properties change, and each of those either picks a
 * default or raises its event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;

using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Wizards.Labels;
using DevExpress.XtraReports.Wizards.Views;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    [ POCOViewModel]
    public class SelectLabelTypePage : WizardPageBase, ISelectLabelTypePageView, IReportWizardPage {
        event EventHandler selectedLabelProductChanged;
        event EventHandler selectedLabelProductDetailsChanged;
        /// <summary>
        /// The explicit interface events forward to private backing events, so the change handlers
        /// below can raise them.
        /// </summary>
        event EventHandler ISelectLabelTypePageView.SelectedLabelProductChanged {
            add { selectedLabelProductChanged += value; }
            remove { selectedLabelProductChanged -= value; }
        }
        event EventHandler ISelectLabelTypePageView.SelectedLabelProductDetailsChanged {
            add { selectedLabelProductDetailsChanged += value; }
            remove { selectedLabelProductDetailsChanged -= value; }
        }

        public override string Description {
            get { return ReportDesignerStringId.ReportWizard_SelectLabelType.GetString(); }
        }

        public virtual PaperKindData CurrentPaperKindData { get; set; }
        public virtual IEnumerable<LabelDetails> AvailableLabelDetails { get; protected set; }
        public virtual LabelDetails SelectedDetails { get; set; }
        public virtual IEnumerable<LabelProduct> AvailableProducts { get; protected set; }
        public virtual LabelProduct SelectedProduct { get; set; }
        
        /// <summary>
        /// If the selection is cleared while details are available, the first detail is selected
        /// instead. Setting a non-null first item re-enters this method, which then raises the
        /// event, so a reset raises it once with the new value. An empty list raises it with null.
        /// </summary>
        protected void OnSelectedDetailsChanged() {
            if(SelectedDetails == null && AvailableLabelDetails.Any())
                SelectedDetails = AvailableLabelDetails.First();
            else
                selectedLabelProductDetailsChanged.Raise(this);
        }
        /// <summary>
        /// Works the same way as the details handler, but for products, and it raises the product
        /// event.
        /// </summary>
        protected void OnSelectedProductChanged() {
            if(SelectedProduct == null && AvailableProducts.Any())
                SelectedProduct = AvailableProducts.First();
            else
                selectedLabelProductChanged.Raise(this);
        }

        /// <summary>
        /// Only stores the list; choosing a selection is left to the change handlers.
        /// </summary>
        void ISelectLabelTypePageView.FillLabelDetails(IEnumerable<LabelDetails> details) {
            AvailableLabelDetails = details;
        }
        void ISelectLabelTypePageView.FillLabelProducts(IEnumerable<LabelProduct> products) {
            AvailableProducts = products;
        }
        void ISelectLabelTypePageView.UpdateLabelInformation() {
        }
    }
}
