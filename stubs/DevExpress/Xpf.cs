// Stand-in for DevExpress WPF (themes, MVVM services, docking, document preview, data source wizard pages)
// and the report wizard model, written from the calls in 002 and 015. WPF does not run here: controls are
// plain WPF controls with the members the callers use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.DataAccess.Wizard.Model;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/printing", "DevExpress.Xpf.Printing")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/docking", "DevExpress.Xpf.Docking")]

namespace DevExpress.XtraReports.Wizards {
    public enum ReportType { Empty, Standard, Label, Vertical, Template }
    public class ReportModel : DataSourceModel {
        public ReportType ReportType { get; set; }
        public string ReportTitle { get; set; }
    }
    public class XtraReportModel : ReportModel {
        public string RealDataMember { get { return DataMember; } }
        public object DataSchema { get; set; }
    }
}

namespace DevExpress.Xpf.DataAccess.DataSourceWizard {
    public interface IDataSourceWizardCustomizationService {
        void CustomizeDataSourceWizard(DataSourceWizardCustomizationModel customization, ViewModelSourceIntegrityContainer container);
        bool TryCreateDataSource(IDataSourceModel model, out object dataSource, out string dataMember);
    }
    // A service registration: the service type and how its instance is had.
    public abstract class EntryBase {
        public Type ServiceType { get; set; }
        protected abstract object GetInstanceCore();
        public T GetInstance<T>() { return (T)GetInstanceCore(); }
    }
    public class InstanceEntry : EntryBase {
        public object Instance { get; set; }
        protected override object GetInstanceCore() { return Instance; }
    }
    public class TypeEntry : EntryBase {
        public Type ImplementationType { get; set; }
        object instance;
        protected override object GetInstanceCore() { return instance ?? (instance = Activator.CreateInstance(ImplementationType ?? ServiceType)); }
    }
    public static class ServicesRegistryExtensions {
        // The entry registered last for T wins; none gives the default.
        public static T GetInstance<T>(this IEnumerable<EntryBase> registry) {
            var entry = registry == null ? null : registry.LastOrDefault(e => e.ServiceType == typeof(T));
            return entry == null ? default(T) : entry.GetInstance<T>();
        }
    }
    // A wizard page's view model: the text the wizard shows above the page.
    public abstract class WizardPageBase : DevExpress.Mvvm.BindableBase {
        public abstract string Description { get; }
        public event EventHandler CommandsChanged;
        // Tells the page's commands to query their state again.
        protected void RaiseCanExecuteChanged(System.Linq.Expressions.Expression<Action> commandMethod) { CommandsChanged?.Invoke(this, EventArgs.Empty); }
    }
    public static class EventHandlerExtensions {
        public static void Raise(this EventHandler handler, object sender) { handler?.Invoke(sender, EventArgs.Empty); }
        public static void Raise<T>(this EventHandler<T> handler, object sender, T args) where T : EventArgs { handler?.Invoke(sender, args); }
    }

    public class ChooseDataSourceTypePage : WizardPageBase {
        public ChooseDataSourceTypePage(DevExpress.DataAccess.Wizard.Services.DataSourceTypes dataSourceTypes) { DataSourceTypes = dataSourceTypes; }
        public DevExpress.DataAccess.Wizard.Services.DataSourceTypes DataSourceTypes { get; private set; }
        public override string Description { get { return "Choose Data Source Type"; } }
        protected virtual void SortDataSources(DevExpress.DataAccess.Wizard.Services.DataSourceTypes dataSourceTypes, List<DevExpress.DataAccess.Wizard.Model.DataSourceType> sortedDataSources) {
            sortedDataSources.AddRange(dataSourceTypes);
        }
    }
    public class ViewModelSourceIntegrityContainer : DevExpress.Utils.IoC.IntegrityContainer { }
    public class MultiQueryConfigurePage<TModel> where TModel : IDataSourceModel { }
}


namespace DevExpress.Mvvm {
    public enum MessageButton { OK, OKCancel, YesNoCancel, YesNo }
    public enum MessageIcon { None, Error, Hand, Stop, Question, Exclamation, Warning, Information, Asterisk }
    public enum MessageResult { None, OK, Cancel, Yes, No }
    public interface IMessageBoxService {
        MessageResult Show(string messageBoxText, string caption, MessageButton button, MessageIcon icon, MessageResult defaultResult);
    }
    public static class MessageBoxServiceExtensions {
        public static MessageResult ShowMessage(this IMessageBoxService service, string messageBoxText, string caption, MessageButton button = MessageButton.OK, MessageIcon icon = MessageIcon.None) {
            return service.Show(messageBoxText, caption, button, icon, MessageResult.None);
        }
        public static MessageResult ShowMessage(this IMessageBoxService service, string messageBoxText, string caption, MessageButton button, MessageIcon icon, MessageResult defaultResult) {
            return service.Show(messageBoxText, caption, button, icon, defaultResult);
        }
    }
}

namespace DevExpress.Mvvm.UI {
    public static partial class LayoutTreeHelper {
        public static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject parent) {
            var count = parent is Visual ? VisualTreeHelper.GetChildrenCount(parent) : 0;
            for(int i = 0; i < count; i++) {
                var child = VisualTreeHelper.GetChild(parent, i);
                yield return child;
                foreach(var inner in GetVisualChildren(child))
                    yield return inner;
            }
        }
    }
}

namespace DevExpress.Xpf.Core {
    public static class ApplicationThemeHelper {
        public static bool UseDefaultSvgImages { get; set; }
        /// <summary>
        /// Setting a theme name only stores it in this stub. DevExpress applies the named theme to
        /// the application's windows.
        /// </summary>
        public static string ApplicationThemeName { get; set; }
    }
    public class DXMessageBoxService : DevExpress.Mvvm.IMessageBoxService {
        public DevExpress.Mvvm.MessageResult Show(string messageBoxText, string caption, DevExpress.Mvvm.MessageButton button, DevExpress.Mvvm.MessageIcon icon, DevExpress.Mvvm.MessageResult defaultResult) {
            // This stub drops the icon and default result and shows WPF's plain MessageBox.
            // DevExpress shows its own themed message box with the chosen icon.
            var result = MessageBox.Show(messageBoxText, caption, (MessageBoxButton)(int)button, MessageBoxImage.None);
            switch(result) {
                case MessageBoxResult.OK: return DevExpress.Mvvm.MessageResult.OK;
                case MessageBoxResult.Cancel: return DevExpress.Mvvm.MessageResult.Cancel;
                case MessageBoxResult.Yes: return DevExpress.Mvvm.MessageResult.Yes;
                case MessageBoxResult.No: return DevExpress.Mvvm.MessageResult.No;
                default: return DevExpress.Mvvm.MessageResult.None;
            }
        }
    }
}

namespace DevExpress.Xpf.Docking {
    public class BaseLayoutItem : ContentControl {
        public new LayoutGroup Parent { get; internal set; }
    }
    public class LayoutGroup : BaseLayoutItem {
        public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
        public void Add(BaseLayoutItem item) { Items.Add(item); item.Parent = this; }
        public bool Remove(BaseLayoutItem item) {
            if(!Items.Remove(item))
                return false;
            item.Parent = null;
            return true;
        }
    }
    public class DockLayoutManager : Control {
        public LayoutGroup LayoutRoot { get; set; } = new LayoutGroup();
        public BaseLayoutItem GetItem(string name) { return Find(LayoutRoot, name); }
        static BaseLayoutItem Find(LayoutGroup group, string name) {
            foreach(var item in group.Items) {
                if(item.Name == name)
                    return item;
                var inner = item as LayoutGroup;
                var found = inner == null ? null : Find(inner, name);
                if(found != null)
                    return found;
            }
            return null;
        }
    }
}

namespace DevExpress.Xpf.Printing {
    public class PreviewDocument {
        public DevExpress.XtraPrinting.PrintingSystemBase PrintingSystem { get; internal set; }
    }
    public class DocumentPreviewControl : Control {
        object documentSource;
        public object DocumentSource {
            get { return documentSource; }
            set {
                documentSource = value;
                var report = value as DevExpress.XtraReports.UI.XtraReport;
                // Here only an XtraReport source gives a Document, holding that report's printing
                // system, and any other source leaves Document null. The DevExpress control can
                // also preview other document sources, such as printing links.
                Document = report == null ? null : new PreviewDocument { PrintingSystem = report.PrintingSystem };
            }
        }
        public PreviewDocument Document { get; private set; }
    }
}

namespace DevExpress.XtraPivotGrid {
    public enum PivotArea { RowArea, ColumnArea, FilterArea, DataArea }
}

namespace DevExpress.XtraPrinting {
    public enum ImageAlignment { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }
}

namespace DevExpress.Mvvm.UI {
    public class BooleanToVisibilityConverter : System.Windows.Data.IValueConverter {
        public bool Inverse { get; set; }
        public bool HiddenInsteadOfCollapsed { get; set; }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            var visible = value is bool && (bool)value;
            if(Inverse)
                visible = !visible;
            return visible ? Visibility.Visible : HiddenInsteadOfCollapsed ? Visibility.Hidden : Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            var visible = value is Visibility && (Visibility)value == Visibility.Visible;
            return Inverse ? !visible : visible;
        }
    }
}

namespace DevExpress.Xpf.Utils.Themes {
    // A resource key made of a theme key value of T; keys are equal when their values are.
    public abstract class ThemeKeyExtensionBase<T> : ResourceKey {
        public T ResourceKey { get; set; }
        public override System.Reflection.Assembly Assembly { get { return GetType().Assembly; } }
        public override object ProvideValue(IServiceProvider serviceProvider) { return this; }
        public override bool Equals(object obj) {
            var other = obj as ThemeKeyExtensionBase<T>;
            return other != null && other.GetType() == GetType() && EqualityComparer<T>.Default.Equals(other.ResourceKey, ResourceKey);
        }
        public override int GetHashCode() { return ResourceKey == null ? 0 : ResourceKey.GetHashCode(); }
        public override string ToString() { return GetType().Name + ":" + ResourceKey; }
    }
}
