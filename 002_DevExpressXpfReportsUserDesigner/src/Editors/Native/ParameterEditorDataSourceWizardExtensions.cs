/*
 * Wraps the report's data-source wizard extensions. A data source added through the wizard is
 * first added in the usual way for the root report item, and then passed to the callback given to
 * the constructor.
 */
using System;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    class ParameterEditorDataSourceWizardExtensions : IDataSourceWizardExtensions {
        readonly Action<object> dataSourceAddedCallback;
        readonly WrappedDataSourceWizardExtensions originalDataSourceExtensions;

        public ParameterEditorDataSourceWizardExtensions(XtraReportDiagramItem rootDiagramItem,
            Action<object> dataSourceAddedCallback) {
            this.dataSourceAddedCallback = dataSourceAddedCallback;
            originalDataSourceExtensions = new WrappedDataSourceWizardExtensions(rootDiagramItem);
        }

        /// <summary>
        /// The callback runs only after the wrapped addition returns. If that addition throws, the
        /// callback is skipped.
        /// </summary>
        void IDataSourceWizardExtensions.AddNewDataSource(object dataSource) {
            originalDataSourceExtensions.AddNewDataSource(dataSource);
            dataSourceAddedCallback(dataSource);
        }

        /// <summary>
        /// Subclasses the shared base only to replace the selected object that the base works with.
        /// </summary>
        class WrappedDataSourceWizardExtensions : DataSourceWizardExtensionsBase {
            public WrappedDataSourceWizardExtensions(XtraReportDiagramItem rootDiagramItem)
                : base(rootDiagramItem) {
            }

            /// <summary>
            /// Each read returns a new, empty object rather than any item from the designer.
            /// </summary>
            protected override object SelectedObject {
                get { return new object(); }
            }
        }
    }
}
