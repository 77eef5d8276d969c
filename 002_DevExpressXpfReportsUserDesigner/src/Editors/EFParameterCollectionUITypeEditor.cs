/*
 * Edits the parameters of the Entity Framework stored procedure held in StoredProcedureInfo, and
 * enables a data preview. The preview runs the procedure through the connection that the base
 * class opens when the editor loads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Data;
using DevExpress.DataAccess;
using DevExpress.DataAccess.EntityFramework;
using DevExpress.DataAccess.Native;
using DevExpress.DataAccess.Native.EntityFramework;
using DevExpress.DataAccess.Native.Sql;
using DevExpress.DataAccess.UI.Localization;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.DataAccess.DataSourceWizard;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class EFParameterCollectionUITypeEditor : EFParameterCollectionUITypeEditorBase {
        public static readonly DependencyProperty StoredProcedureInfoProperty;

        static EFParameterCollectionUITypeEditor() {
            DependencyPropertyRegistrator<EFParameterCollectionUITypeEditor>.New()
                .Register(d => d.StoredProcedureInfo, out StoredProcedureInfoProperty, null);
        }

        public EFStoredProcedureInfo StoredProcedureInfo {
            get { return (EFStoredProcedureInfo)GetValue(StoredProcedureInfoProperty); }
            set { SetValue(StoredProcedureInfoProperty, value); }
        }

        /// <summary>
        /// Report parameters from ParameterService are used to evaluate the edited values, so
        /// ParameterService must already have been set by an EditValue change. The resulting data
        /// is shown in an OK-only dialog, and errors and waiting go through the base class's
        /// handler and wait form.
        /// </summary>
        protected override void ShowPreview() {
            DoWithPreviewDialogService(dialog => {
                IEnumerable<IParameter> parameters = ParametersEvaluator.EvaluateParameters(ParameterService.Parameters, Parameters.Select(DataSourceParameterBase.FromIParameter));
                object data = EFPreviewHelper.GetPreviewData(DataSource.Connection, StoredProcedureInfo, parameters, ExceptionHandler, WaitFormActivator);
                dialog.ShowDialog(dialogButtons: MessageButton.OK, title: DataAccessUILocalizer.GetString(DataAccessUIStringId.QueryPreviewData), viewModel: data);
            });
        }

        /// <summary>
        /// Returning true enables the base class's ShowPreviewCommand.
        /// </summary>
        protected override bool CanShowPreview() {
            return true;
        }

        /// <summary>
        /// Returns null when no stored procedure is bound.
        /// </summary>
        protected override EFDataSource GetDataSource() {
            return StoredProcedureInfo?.ParentCollection.DataSource;
        }

        protected override IEnumerable<IParameter> GetParameters() {
            return StoredProcedureInfo?.Parameters.Select(x => ParameterViewModel.Create(new EFParameter(x), StoredProcedureInfo.Parameters)).ToArray();
        }
    }
}
