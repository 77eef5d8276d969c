/*
 * A parameter created in the data-source wizard. It takes a fresh default name from the service's
 * parameter list when constructed. Through IDataErrorInfo it checks that name against the same
 * list and against invalid characters. ToReportParameter then copies its settings into a plain
 * report Parameter.
 */
using System;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Linq;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension
{
    internal class WizardParameter : Parameter, IDataErrorInfo, DevExpress.Data.IParameter, DevExpress.XtraEditors.Filtering.IFilterParameter
    {
        /// <summary>
        /// Holds "ParameterName", resolved from an expression so a rename of the property keeps
        /// validation tied to the right column.
        /// </summary>
        private static readonly string namePropertyName = ExpressionHelper.GetPropertyName<WizardParameter, string>(x => x.ParameterName);
        readonly DevExpress.DataAccess.Wizard.Services.IParameterService parameterService;

        public WizardParameter(DevExpress.DataAccess.Wizard.Services.IParameterService parameterService)
        {
            this.parameterService = parameterService;
            // The new name is derived from the names already in the service, with "parameter" as
            // the base.
            this.ParameterName = ParametersHelper.GetNewName(parameterService.Parameters, "parameter");
        }
        /// <summary>
        /// DateTime parameters default to SqlDateTime.MinValue, the smallest value a SQL Server
        /// datetime accepts, instead of the base default. Every other type uses the base default.
        /// </summary>
        internal override object DefaultValue => this.Type == typeof(DateTime) ? (DateTime)SqlDateTime.MinValue : base.DefaultValue;

        [Browsable(false)]
        public override LookUpSettings LookUpSettings { get; set; }

        [Category("Design")]
        [DisplayName("Name")]
        public string ParameterName { get; set; }

        /// <summary>
        /// Only the ParameterName column is validated. Every other column returns an empty string,
        /// which means no error.
        /// </summary>
        string IDataErrorInfo.this[string columnName] => columnName == namePropertyName ? Validate() : string.Empty;
        string IDataErrorInfo.Error => null;

        public string Validate()
        {
            var error = string.Empty;
            // Uniqueness is checked first and is case-sensitive. When the name is a duplicate, the
            // character check is skipped, so at most one message is returned.
            if(this.parameterService.Parameters.Any(x => ((DevExpress.XtraEditors.Filtering.IFilterParameter)x).Name == ParameterName))
                error = "Parameter name should be unique";
            else if (ParametersHelper.HasWrongCharacters(ParameterName))
                error = "Invalid parameter name";
            // An empty string means the name is valid.
            return error;
        }


        /// <summary>
        /// Maps the filter-parameter Name to ParameterName, which is the property that Validate
        /// compares against the other parameters.
        /// </summary>
        string DevExpress.XtraEditors.Filtering.IFilterParameter.Name => this.ParameterName;

        public Parameter ToReportParameter()
        {
            // Builds a new Parameter from the wizard-edited values, with ParameterName becoming
            // the report parameter's Name.
            var parameter = new Parameter
            {
                Name = ParameterName,
                Description = Description,
                Type = Type,
                LookUpSettings = LookUpSettings,
                MultiValue = MultiValue,
                Visible = Visible,
                Value = Value
            };
            return parameter;
        }
    }
}
