/*
 * Runs the report designer window, which is hidden and reused rather than destroyed when the user
 * closes it. On load it adds a static property filter that hides connection settings on every
 * component and, on subreports, their source properties, then registers storage and wizard
 * services with the designer. Closing cancels the close, hides the window, removes the group/sort
 * panel, closes any open document and activates JaldeLor.ReportManager. While the window stays
 * hidden, any document that becomes active is closed at once. Becoming visible again restores the
 * taskbar entry that closing removed.
 */
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;
using IxsaRen.ReportIntegration.DexAssembly;
using IxsaRen.ReportIntegration.DxReporting.Services;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace IxsaRen.ReportIntegration.DxReporting.Views
{
    [ShowHelp]
    public partial class PCReportDesigner : Window
    {
        public PCReportDesigner()
        {
            InitializeComponent();
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the visible case acts; Window_Closing turns the taskbar entry off.
            if (Visibility == Visibility.Visible)
                ShowInTaskbar = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = null; //clear away loader cursor

            // The event is static on XtraReport, so this filter applies to every report component
            // whose properties are filtered in the process, not just this designer's.
            XtraReport.FilterComponentProperties += XtraReport_FilterComponentProperties;
            reportDesigner.ReportStorage = new ReportStorage();
            // The report and data source wizards and their one connection come from the add-in.
            var reportWizard = new ReportWizard();
            // One ReportWizard instance serves both the report wizard and the data source wizard
            // customization services.
            reportDesigner.ServicesRegistry.Add(new InstanceEntry { ServiceType = typeof(IWizardCustomizationService), Instance = reportWizard });
            reportDesigner.ServicesRegistry.Add(new InstanceEntry { ServiceType = typeof(IDataSourceWizardCustomizationService), Instance = reportWizard });
            reportDesigner.ServicesRegistry.Add(new InstanceEntry { ServiceType = typeof(IConnectionStorageService), Instance = new ConnectionStorage() });
            reportDesigner.ActiveDocumentChanged += Designer_ActiveDocumentChanged;
        }

        static void XtraReport_FilterComponentProperties(object sender, FilterComponentPropertiesEventArgs e)
        {
            HideProperty("ConnectionParameters", e);
            HideProperty("ConnectionOptions", e);
            HideProperty("ConnectionName", e);
            if ((object)e.Component is XRSubreport)
            {
                HideProperty("ReportSource", e);
                HideProperty("ReportSourceUrl", e);
            }
        }
  
        static void HideProperty(string propertyName, FilterComponentPropertiesEventArgs filterComponentProperties)
        {
            // An existing descriptor is replaced by a copy marked Browsable(false), so the
            // property stays on the component but is hidden in the grid; otherwise the name is
            // just removed from the collection.
            if(filterComponentProperties.Properties[propertyName] is PropertyDescriptor propertyDescriptor)
            {
                filterComponentProperties.Properties[propertyName] = TypeDescriptor.CreateProperty(propertyDescriptor.ComponentType, propertyDescriptor, new Attribute[] { BrowsableAttribute.No });
            }
            else
                filterComponentProperties.Properties.Remove(propertyName);
        }
        
        void Designer_ActiveDocumentChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // The window is Hidden only after Window_Closing, so a document made active while
                // hidden is closed and the designer holds nothing.
                if (e.NewValue != e.OldValue && Visibility == Visibility.Hidden)
                {
                    if (reportDesigner.ActiveDocument != null)
                        reportDesigner.ActiveDocument.Close(false);
                }
            }
            catch (Exception ex)
            {
                Errors.LogErrors.LogException(ex);
            }
        }
        
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Setting Cancel first keeps the close cancelled even if a later step throws and
                // is only logged below.
                e.Cancel = true;
                // Hiding before closing the document means Designer_ActiveDocumentChanged sees
                // Hidden and closes any document that becomes active next.
                Hide();
                if(reportDesigner.ActiveDocument != null)
                {
                    try
                    {
                        // First throws if no DockLayoutManager is found; the inner catch logs it
                        // so the document still gets closed.
                        var _panel = LayoutTreeHelper.GetVisualChildren(reportDesigner).OfType<DockLayoutManager>().First().GetItem("GroupSortPanel");
                        _panel.Parent.Remove(_panel);
                    }
                    catch (Exception ex)
                    {
                        Errors.LogErrors.LogException(ex);
                    }

                    reportDesigner.ActiveDocument.Close(false);
                }

                ShowInTaskbar = false;
                JaldeLor.ReportManager.Activate();
            }
            catch(Exception ex)
            {
                Errors.LogErrors.LogException(ex);
            }
      
        }
    }
}
