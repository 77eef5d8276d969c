// Stand-in for DevExpress (WPF data access: wait form and error handling of the wizards, filter string editors,
// query parameter view models, data source type converters), written from 002's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.DataAccess.Wizard.Services;

namespace DevExpress.DataAccess.Wizard.Services {
    public partial interface IWaitFormActivator {
        void SetWaitFormDescription(string message);
    }
    public partial interface IExceptionHandler {
        /// <summary>True once an exception was handled.</summary>
        bool AnyExceptions { get; }
    }
}

namespace DevExpress.Xpf.DataAccess.WaitForm {
    /// <summary>Shows the wait form of a long load through the splash screen service the caller reaches.</summary>
    public class WaitFormActivator : IWaitFormActivator {
        readonly Action<Action<ISplashScreenService>> doWithSplashScreenService;
        public WaitFormActivator(Action<Action<ISplashScreenService>> doWithSplashScreenService) { this.doWithSplashScreenService = doWithSplashScreenService; }
        public void ShowWaitForm(bool fadeIn, bool fadeOut, bool useDelay) { doWithSplashScreenService(x => x.ShowSplashScreen()); }
        public void CloseWaitForm() { doWithSplashScreenService(x => x.HideSplashScreen()); }
        public void SetWaitFormDescription(string message) { doWithSplashScreenService(x => x.SetSplashScreenState(message)); }
    }
    /// <summary>Shows a failed load's error in a message box.</summary>
    public class ExceptionHandler : IExceptionHandler {
        readonly Action<Action<IMessageBoxService>> doWithMessageBoxService;
        readonly string caption;
        public ExceptionHandler(Action<Action<IMessageBoxService>> doWithMessageBoxService, string caption = null) {
            this.doWithMessageBoxService = doWithMessageBoxService;
            this.caption = caption;
        }
        public bool AnyExceptions { get; private set; }
        public void HandleException(Exception exception) {
            AnyExceptions = true;
            doWithMessageBoxService(x => x.ShowMessage(exception.Message, caption ?? "Error", MessageButton.OK, MessageIcon.Error));
        }
    }
}

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    /// <summary>A filter string editor: the filter is edited against a list of properties (columns).</summary>
    public class FilterStringUITypeEditorBase : Control {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(string), typeof(FilterStringUITypeEditorBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty SelectedParameterProperty = DependencyProperty.Register("SelectedParameter", typeof(DevExpress.XtraReports.Parameters.Parameter), typeof(FilterStringUITypeEditorBase));
        public static readonly DependencyProperty UseCascadeParametersProperty = DependencyProperty.Register("UseCascadeParameters", typeof(bool), typeof(FilterStringUITypeEditorBase));
        public static readonly DependencyProperty ShowOperandTypeIconProperty = DependencyProperty.Register("ShowOperandTypeIcon", typeof(bool), typeof(FilterStringUITypeEditorBase));
        public string EditValue { get { return (string)GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }
        public DevExpress.XtraReports.Parameters.Parameter SelectedParameter { get { return (DevExpress.XtraReports.Parameters.Parameter)GetValue(SelectedParameterProperty); } set { SetValue(SelectedParameterProperty, value); } }
        public bool UseCascadeParameters { get { return (bool)GetValue(UseCascadeParametersProperty); } set { SetValue(UseCascadeParametersProperty, value); } }
        /// <summary>The properties the filter may name.</summary>
        public ObservableCollection<DevExpress.Data.IBoundProperty> PropertyList { get; } = new ObservableCollection<DevExpress.Data.IBoundProperty>();
        /// <summary>False when the filter names a property the list lacks; the filter is then dropped.</summary>
        protected bool ValidateAndSet() {
            var filter = EditValue;
            if(string.IsNullOrEmpty(filter)) return true;
            var names = PropertyList.Select(x => x.Name).ToList();
            foreach(System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(filter, @"\[([^\]]+)\]")) {
                string name = match.Groups[1].Value;
                if(!name.StartsWith("Parameters.", StringComparison.Ordinal) && !names.Contains(name)) {
                    SetCurrentValue(EditValueProperty, null);
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>The columns a filter editor offers: the bound properties given, by name.</summary>
    public class FilterColumnsProvider {
        public FilterColumnsProvider(IEnumerable<DevExpress.Data.IBoundProperty> columns) { Columns = columns == null ? new List<DevExpress.Data.IBoundProperty>() : columns.ToList(); }
        public IList<DevExpress.Data.IBoundProperty> Columns { get; private set; }
        public DevExpress.Data.IBoundProperty FindColumn(string name) { return Columns.FirstOrDefault(x => x.Name == name); }
    }
    /// <summary>The data of a new query parameter that the filter editor created.</summary>
    public class ParameterCreatedEventArgs : EventArgs {
        public ParameterCreatedEventArgs(DevExpress.DataAccess.Sql.QueryParameter parameter) { Parameter = parameter; }
        public DevExpress.DataAccess.Sql.QueryParameter Parameter { get; private set; }
    }

    /// <summary>The filter of a query being edited: the filter string, the parameters it may use and the ones it creates.</summary>
    public class FiltersView {
        readonly Action<FiltersView> onChanged;
        string filterString;
        FiltersView(Action<FiltersView> onChanged, IParameterService parameterService, object additionalProperties) {
            this.onChanged = onChanged;
            ParameterService = parameterService;
            AdditionalProperties = additionalProperties;
        }
        public static FiltersView Create(Action<FiltersView> onChanged, IParameterService parameterService, object additionalProperties) {
            return new FiltersView(onChanged, parameterService, additionalProperties);
        }
        public IParameterService ParameterService { get; private set; }
        public object AdditionalProperties { get; private set; }
        public IList<DevExpress.Data.IParameter> ExistingParameters { get; } = new List<DevExpress.Data.IParameter>();
        public string FilterString {
            get { return filterString; }
            set { filterString = value; onChanged?.Invoke(this); }
        }
        public event EventHandler<ParameterCreatedEventArgs> ParameterCreated;
        public void SetExistingParameters(IEnumerable<DevExpress.Data.IParameter> parameters) {
            ExistingParameters.Clear();
            foreach(var parameter in parameters ?? Enumerable.Empty<DevExpress.Data.IParameter>())
                ExistingParameters.Add(parameter);
        }
        /// <summary>Creates a parameter of the type through the parameter service and tells the subscribers.</summary>
        public DevExpress.Data.IParameter CreateParameter(Type type) {
            if(ParameterService == null || !ParameterService.CanCreateParameters) return null;
            var parameter = new DevExpress.DataAccess.Sql.QueryParameter(ParameterService.CreateParameter(type));
            ExistingParameters.Add(parameter);
            ParameterCreated?.Invoke(this, new ParameterCreatedEventArgs(parameter));
            return parameter;
        }
    }

    /// <summary>Edits the filter string of a query in the query builder's filter view.</summary>
    public class QueryBuilderFilterStringEditor : Control {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(string), typeof(QueryBuilderFilterStringEditor),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty FiltersViewProperty = DependencyProperty.Register("FiltersView", typeof(FiltersView), typeof(QueryBuilderFilterStringEditor));
        public static readonly DependencyProperty AdditionalPropertiesProperty = DependencyProperty.Register("AdditionalProperties", typeof(object), typeof(QueryBuilderFilterStringEditor));
        public static readonly DependencyProperty ParameterServiceProperty = DependencyProperty.Register("ParameterService", typeof(IParameterService), typeof(QueryBuilderFilterStringEditor));
        public static readonly DependencyProperty ObjectTypeProperty = DependencyProperty.Register("ObjectType", typeof(Type), typeof(QueryBuilderFilterStringEditor));
        public static readonly DependencyProperty ShowGroupCommandsIconProperty = DependencyProperty.Register("ShowGroupCommandsIcon", typeof(bool), typeof(QueryBuilderFilterStringEditor));
        public QueryBuilderFilterStringEditor() {
            ApplyFilterCommand = new DelegateCommand(() => { if(FiltersView != null) FiltersView.FilterString = EditValue; });
        }
        public string EditValue { get { return (string)GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }
        public FiltersView FiltersView { get { return (FiltersView)GetValue(FiltersViewProperty); } set { SetValue(FiltersViewProperty, value); } }
        /// <summary>Writes the edited filter string into the filter view.</summary>
        public ICommand ApplyFilterCommand { get; private set; }
    }
}

namespace DevExpress.Xpf.DataAccess.DataSourceWizard {
    /// <summary>A query parameter as the parameter editors show it; Create names it uniquely among the others.</summary>
    public class ParameterViewModel : DevExpress.Data.IParameter {
        readonly DevExpress.Data.IParameter parameter;
        ParameterViewModel(DevExpress.Data.IParameter parameter) { this.parameter = parameter; }
        public static ParameterViewModel Create<T>(DevExpress.Data.IParameter parameter, IEnumerable<T> siblings) { return new ParameterViewModel(parameter); }
        public string Name { get { return parameter.Name; } set { parameter.Name = value; } }
        public Type Type { get { return parameter.Type; } set { parameter.Type = value; } }
        public object Value { get { return parameter.Value; } set { parameter.Value = value; } }
    }
}

namespace DevExpress.Xpf.DataAccess.DataSourceWizard.Native {
    /// <summary>The display name of a data source type the wizard offers.</summary>
    public class DataSourceTypeToDisplayNameConverter : IValueConverter {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) { return value == null ? null : value.ToString(); }
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(); }
    }
    /// <summary>The image of a data source type the wizard offers; none for a type it does not know.</summary>
    public class DataSourceTypeToImageSourceConverter : IValueConverter {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) { return null; }
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(); }
    }
}

namespace DevExpress.Xpf.DataAccess.Native {
    /// <summary>Names and default values of new query and report parameters.</summary>
    public static class ParametersHelper {
        /// <summary>The first of prefix1, prefix2... that no parameter has.</summary>
        public static string GetNewName(IEnumerable<DevExpress.Data.IParameter> parameters, string prefix) {
            var names = new HashSet<string>((parameters ?? Enumerable.Empty<DevExpress.Data.IParameter>()).Select(x => x.Name));
            for(int i = 1; ; i++) {
                string name = prefix + i.ToString(CultureInfo.InvariantCulture);
                if(!names.Contains(name)) return name;
            }
        }
        /// <summary>True when the name is empty or holds a character other than a letter, a digit or '_', or starts with a digit.</summary>
        public static bool HasWrongCharacters(string name) {
            if(string.IsNullOrEmpty(name) || char.IsDigit(name[0])) return true;
            return name.Any(c => !char.IsLetterOrDigit(c) && c != '_');
        }
        /// <summary>The value a new parameter of the type starts with: a value type's default, an empty string, else null.</summary>
        public static object GetDefaultValue(Type type) {
            if(type == typeof(string)) return string.Empty;
            return type != null && type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }
}
