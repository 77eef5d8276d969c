/*
 * Backs a dialog that creates a new report parameter. ParameterEditorViewModel holds the
 * parameter's settings as POCO properties, and their On...Changed hooks keep DefaultValue and
 * Value in step with Type, MultiValue and AllowNull. It reports Name and DefaultValue errors
 * through IDataErrorInfo. LookUpSettingsViewModel holds the lookup-list options, and
 * SelectedTabIndex chooses a data-bound list (0) or a hand-entered list (1). Save builds a
 * Parameter, adds its diagram item under the root report through the undo manager and selects it,
 * while CanSave decides when saving is allowed.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Parameters;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters;
using static DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions.DesignSite;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
using System.Collections.Generic;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	/// <summary>
	/// Lookup-list options for the parameter being edited. Instances come from Create, so
	/// ViewModelSource supplies the subclass that raises change notifications for the virtual
	/// properties.
	/// </summary>
	[POCOViewModel]
	public class LookUpSettingsViewModel {
		readonly ParameterEditorViewModel parameterViewModel;
		readonly System.Collections.ObjectModel.ObservableCollection<LookUpValue> lookUpValues;
		readonly DevExpress.Xpf.DataAccess.Native.IDataSourceWizardExtensions dataSourceWizardExtensions;
		public static LookUpSettingsViewModel Create(ParameterEditorViewModel parameterViewModel) {
			return ViewModelSource.Create(() => new LookUpSettingsViewModel(parameterViewModel));
		}
		protected LookUpSettingsViewModel(ParameterEditorViewModel parameterViewModel) {
			this.parameterViewModel = parameterViewModel;
			lookUpValues = new System.Collections.ObjectModel.ObservableCollection<LookUpValue>();
			// The callback makes a data source produced by the wizard become this lookup's
			// DataSource.
			dataSourceWizardExtensions = new ParameterEditorDataSourceWizardExtensions(parameterViewModel.RootDiagramItem, x => DataSource = x);
		}
		public virtual object DataSource { get; set; }
		public virtual BindingData DataMember { get; set; }
		public virtual BindingData ValueMember { get; set; }
		public virtual BindingData DisplayMember { get; set; }
		public virtual string FilterString { get; set; }
		public virtual LookUpValue SelectedLookUpValue { get; set; }
		public System.Collections.ObjectModel.ObservableCollection<LookUpValue> LookUpValues { get { return lookUpValues; } }
		public DevExpress.Xpf.DataAccess.Native.IDataSourceWizardExtensions DataSourceWizardExtensions { get { return dataSourceWizardExtensions; } }
		public void AddLookUpValue() {
			// A new entry starts with the default value for the parameter's current type, so it
			// matches the type the parameter will be saved with.
			LookUpValues.Add(new LookUpValue() { Value = ParameterHelper.GetDefaultValue(parameterViewModel.Type) });
		}
		public void RemoveLookUpValue() {
			// Nothing is removed when no entry is selected; CanRemoveLookUpValue applies the same
			// check to enable the command.
			SelectedLookUpValue
				.Do(x => LookUpValues.Remove(SelectedLookUpValue));
		}
		public bool CanRemoveLookUpValue() {
			return SelectedLookUpValue != null;
		}
	}
	[POCOViewModel]
	public class ParameterEditorViewModel : IDataErrorInfo {
		readonly IReportDesignerHost designerHost;
		readonly XtraReportDiagramItem rootDiagramItem;
		readonly LookUpSettingsViewModel lookUpSettings;
		public static ParameterEditorViewModel Create(XtraReportDiagramItem rootDiagramItem) {
			return ViewModelSource.Create(() => new ParameterEditorViewModel(rootDiagramItem));
		}
		protected ParameterEditorViewModel(XtraReportDiagramItem rootDiagramItem) {
			this.rootDiagramItem = rootDiagramItem;
			designerHost = rootDiagramItem.DesignerHost as DesignerHost;
			// Lookup settings must exist before Type is assigned, because the generated Type
			// setter runs OnTypeChanged, which clears LookUpSettings.LookUpValues.
			lookUpSettings = LookUpSettingsViewModel.Create(this);
			Type = typeof(int);
			Name = designerHost.CreateValidName(typeof(Parameter));
			// Capitalises the first letter of the generated name, so "parameter1" becomes
			// "Parameter1"; names of one character or none are copied unchanged.
			Description = Name.Length > 1 ? char.ToUpper(Name[0]).ToString() + Name.Substring(1) : Name;
			DefaultValue = ParameterValueProcessor.GetDefaultValue(Type, MultiValue, false, false);
			ShowAtParametersPanel = true;
		}
		public virtual string Name { get; set; }
		public virtual string Description { get; set; }
		public virtual Type Type { get; set; }
		/// <summary>
		/// Old default and lookup values may not fit the new type, so the default is recomputed and
		/// the lookup list is emptied.
		/// </summary>
		protected void OnTypeChanged() {
			DefaultValue = ParameterValueProcessor.GetDefaultValue(Type, MultiValue, true, AllowNull);
			LookUpSettings.LookUpValues.Clear();
		}
		public virtual object DefaultValue { get; set; }
		/// <summary>
		/// Value always follows DefaultValue, whether it was set by the user or recomputed.
		/// </summary>
		protected void OnDefaultValueChanged() {
			Value = DefaultValue;
		}
		public virtual object Value { get; set; }
		public virtual bool ShowAtParametersPanel { get; set; }
		public virtual bool StandardValuesSupported { get; set; }
		public virtual bool MultiValue { get; set; }
		public virtual bool AllowNull { get; set; }
		protected void OnAllowNullChanged() {
			// Whether DefaultValue is valid depends on AllowNull, so its change notification is
			// raised again to make bindings re-query the error.
			this.RaisePropertyChanged(x => x.DefaultValue);
		}
		protected void OnMultiValueChanged() {
			DefaultValue = ParameterValueProcessor.GetDefaultValue(Type, MultiValue, true, AllowNull);
		}
		public virtual int SelectedTabIndex { get; set; }
		public XtraReportDiagramItem RootDiagramItem { get { return rootDiagramItem; } }
		public LookUpSettingsViewModel LookUpSettings { get { return lookUpSettings; } }
		/// <summary>
		/// No object-level error; errors are reported only per property through the indexer.
		/// </summary>
		string IDataErrorInfo.Error { get { return null; } }
		string IDataErrorInfo.this[string columnName] { get { return GetError(columnName); } }
		public void Save() {
			var diagram = rootDiagramItem.Diagram;
			var parameterDiagramItem = diagram.ItemFactory(CreateParameter());
			// Running the add through the undo manager lets the user undo the new parameter as one
			// step.
			diagram.UndoManager.Execute(t => AddRemoveDiagramItemActions.AddItem(t, parameterDiagramItem, rootDiagramItem), true);
			diagram.SelectItem(parameterDiagramItem, ModifySelectionMode.ReplaceSelection);
		}
		/// <summary>
		/// Without lookups only errors matter. Tab 0 needs a data source plus value and display
		/// members, tab 1 needs at least one value, and any other tab leaves the result false.
		/// </summary>
		public bool CanSave() {
			var result = false;
			if (!StandardValuesSupported)
				result = true;
			else {
				if (SelectedTabIndex == 0)
					result = LookUpSettings.DataSource != null && !string.IsNullOrEmpty(LookUpSettings.ValueMember.With(x => x.Member)) && !string.IsNullOrEmpty(LookUpSettings.DisplayMember.With(x => x.Member));
				else {
					if (SelectedTabIndex == 1)
						result = LookUpSettings.LookUpValues.Count > 0;
				}
			}
			// Saving also requires that no property reports an error through IDataErrorInfo.
			result &= !this.HasErrors();
			return result;
		}
		/// <summary>
		/// A name is valid when the designer host accepts it without throwing. A default value is
		/// valid when converting it for the current Type, MultiValue and AllowNull does not throw.
		/// The exception message becomes the error text.
		/// </summary>
		string GetError(string columnName) {
			if (columnName == ExpressionHelper.GetPropertyName(() => Name)) {
				try {
					designerHost.ValidateName(Name);
					return null;
				} catch(Exception ex) {
					return ex.Message;
				}
			}
			if (columnName == ExpressionHelper.GetPropertyName(() => DefaultValue)) {
				try {
					ParameterValueProcessor.ConverterValue(DefaultValue, Type, MultiValue, AllowNull);
				} catch(Exception ex) {
					return ex.Message;
				}
			}
			return null;
		}
		Parameter CreateParameter() {
			var parameter = new Parameter();
			parameter.Name = Name;
			parameter.Description = Description;
			parameter.Type = Type;
			parameter.AllowNull = AllowNull;
			// The stored value is the converted default, the same conversion that GetError checks.
			parameter.Value = ParameterValueProcessor.ConverterValue(DefaultValue, Type, MultiValue, AllowNull);
			parameter.MultiValue = MultiValue;
			parameter.Visible = ShowAtParametersPanel;
			// Lookup settings are attached only when the parameter is visible and standard values
			// are supported; otherwise the parameter has none.
			if (ShowAtParametersPanel && StandardValuesSupported) {
				switch(SelectedTabIndex) {
					case 0:
						var settings = new DynamicListLookUpSettings() {
							DataSource = LookUpSettings.DataSource,
							DataMember = LookUpSettings.DataMember.With(x => x.Member),
							FilterString = LookUpSettings.FilterString,
						};
						// Members are converted after the settings object is built because the
						// converter receives the settings, including DataSource and DataMember, to
						// produce the member string.
						settings.ValueMember = GetMember(LookUpSettings.ValueMember, settings);
						settings.DisplayMember = GetMember(LookUpSettings.DisplayMember, settings);
						parameter.LookUpSettings = settings;
						break;
					case 1:
						var staticSettings = new StaticListLookUpSettings();
						staticSettings.LookUpValues.AddRange(LookUpSettings.LookUpValues);
						parameter.LookUpSettings = staticSettings;
						break;
					default:
						throw new NotSupportedException();
				}
			}
			return parameter;
		}
		string GetMember(BindingData bindingData, DynamicListLookUpSettings settings) {
			var propertyConverter = new DynamicListLookUpSettingsFieldPropertyConverter();
			return (string)propertyConverter.ConvertBack(bindingData, settings);
		}
	}
}
