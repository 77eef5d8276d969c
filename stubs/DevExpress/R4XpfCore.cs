// Stand-in for DevExpress (WPF core, MVVM services, bars, layout, windows UI, rich edit), written from 002's calls.
// Plain WPF types with the members the designer's editors, dialogs and menus use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DevExpress.Mvvm {
    /// <summary>Shows and hides the wait indicator of a long operation.</summary>
    public interface ISplashScreenService {
        void ShowSplashScreen();
        void HideSplashScreen();
        /// <summary>Shows the state (a message) on the splash screen.</summary>
        void SetSplashScreenState(object state);
    }
}

namespace DevExpress.Mvvm.UI {
    /// <summary>Finds the view shown for a view name.</summary>
    public interface IViewLocator {
        object ResolveView(string name);
        Type ResolveViewType(string name);
        string GetViewTypeName(Type type);
    }
}

namespace DevExpress.Mvvm.UI.Interactivity {
    /// <summary>The element type a behaviour may be attached to.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class TargetTypeAttribute : Attribute {
        public TargetTypeAttribute(Type targetType) { TargetType = targetType; }
        public Type TargetType { get; private set; }
    }
}

namespace DevExpress.Xpf.Core {
    /// <summary>A dialog that edits the view model given and says whether the user accepted it.</summary>
    public interface ICustomDialogService {
        bool ShowDialog(string title, object viewModel);
    }
    /// <summary>A colour of a palette, with its place in the palette.</summary>
    public class ColorViewModel {
        public ColorViewModel(int index, System.Drawing.Color color) { Index = index; Color = color; }
        public int Index { get; private set; }
        public System.Drawing.Color Color { get; private set; }
    }
    public enum DropPosition { Before, After, Inside }
    public enum TabControlDragDropMode { None, ReorderTabs }
    /// <summary>A tab of the theme's tab control.</summary>
    public class DXTabItem : TabItem { }
    /// <summary>A list box of the theme.</summary>
    public class DXListBox : ListBox { }
    /// <summary>A rich tooltip.</summary>
    public class SuperTipControl : ContentControl { }
    public class DXDialogWindow : DXWindow { }
    /// <summary>Shows a view in a modal dialog window; the window is cleaned up when it closes.</summary>
    public class DialogService : DevExpress.Mvvm.UI.ServiceBase, DevExpress.Mvvm.IDialogService {
        public DataTemplate ViewTemplate { get; set; }
        public Style DialogStyle { get; set; }
        public DevExpress.Mvvm.MessageResult ShowDialog(DevExpress.Mvvm.MessageButton dialogButtons, string title, object viewModel) {
            var window = new DXDialogWindow { Title = title, DataContext = viewModel, Style = DialogStyle };
            if(ViewTemplate != null) window.Content = ViewTemplate.LoadContent();
            window.Closed += OnDialogWindowClosed;
            bool? result = window.ShowDialog();
            return result == true ? DevExpress.Mvvm.MessageResult.OK : DevExpress.Mvvm.MessageResult.Cancel;
        }
        protected virtual void OnDialogWindowClosed(object sender, EventArgs e) { ((Window)sender).Closed -= OnDialogWindowClosed; }
    }
}

namespace DevExpress.Xpf.Bars {
    /// <summary>An item a bar manager shows in a menu or bar.</summary>
    public interface IBarManagerControllerAction { }
    /// <summary>A menu or sub-item that holds bar items.</summary>
    public interface ILinksHolder {
        CommonBarItemCollection Items { get; }
    }
    public class BarItemSeparator : BarItem { }
    /// <summary>Marks an element whose bar item names are resolved within it.</summary>
    public static class BarNameScope {
        public static readonly DependencyProperty IsScopeOwnerProperty = DependencyProperty.RegisterAttached("IsScopeOwner", typeof(bool), typeof(BarNameScope));
        public static bool GetIsScopeOwner(DependencyObject d) { return (bool)d.GetValue(IsScopeOwnerProperty); }
        public static void SetIsScopeOwner(DependencyObject d, bool value) { d.SetValue(IsScopeOwnerProperty, value); }
    }
    /// <summary>A customization action of a menu; ContainerName names the menu it belongs to.</summary>
    public static class CollectionAction {
        public static readonly DependencyProperty ContainerNameProperty = DependencyProperty.RegisterAttached("ContainerName", typeof(string), typeof(CollectionAction));
        /// <summary>The menu name set on the action; null for no action.</summary>
        public static string GetContainerName(DependencyObject d) { return d == null ? null : (string)d.GetValue(ContainerNameProperty); }
        public static void SetContainerName(DependencyObject d, string value) { d.SetValue(ContainerNameProperty, value); }
    }
    public class BarSubItem : BarItem, ILinksHolder {
        public CommonBarItemCollection Items { get; } = new CommonBarItemCollection();
    }
}

namespace DevExpress.Xpf.WindowsUI {
    public class MenuFlyoutItem : ContentControl {
        public ICommand Command { get; set; }
    }
    public class MenuFlyout : ContentControl {
        public bool ShowIndicator { get; set; }
        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();
    }
    public class AppBarButton : Button {
        public MenuFlyout Flyout { get; set; }
    }
}

namespace DevExpress.Xpf.RichEdit {
    /// <summary>A rich text editor; the text is kept as RTF.</summary>
    public class RichEditControl : Control {
        public string RtfText { get; set; }
    }
}

namespace DevExpress.Xpf.LayoutControl {
    public class LayoutItem : ContentControl { }
}

namespace DevExpress.Xpf.Grid {
    /// <summary>A view of a hierarchy of items; FilterPredicate hides the items it rejects.</summary>
    public class HierarchyCollectionViewSource : DependencyObject {
        public Predicate<object> FilterPredicate { get; set; }
    }
    /// <summary>The new value of a grid cell, to be checked before it is taken.</summary>
    public class GridCellValidationEventArgs : EventArgs {
        public GridCellValidationEventArgs(object value) { Value = value; }
        public object Value { get; private set; }
        public bool IsValid { get; set; } = true;
        public object ErrorContent { get; set; }
    }
}

namespace DevExpress.XtraReports.FavoriteProperties {
    /// <summary>The properties of one component type, each marked favourite or not, as the favourite properties editor lists them.</summary>
    public class PropertyPresenter {
        public class PropertyItem {
            public PropertyItem(System.ComponentModel.PropertyDescriptor property, bool isChecked) { Property = property; IsChecked = isChecked; }
            public System.ComponentModel.PropertyDescriptor Property { get; private set; }
            public string Name { get { return Property.Name; } }
            public string DisplayName { get { return Property.DisplayName; } }
            public bool IsChecked { get; set; }
        }
        public PropertyPresenter(Type componentType, System.ComponentModel.PropertyDescriptorCollection properties, string[] favorites) {
            ComponentType = componentType;
            var set = new HashSet<string>(favorites ?? new string[0]);
            foreach(System.ComponentModel.PropertyDescriptor property in properties ?? System.ComponentModel.PropertyDescriptorCollection.Empty)
                Items.Add(new PropertyItem(property, set.Contains(property.Name)));
        }
        public Type ComponentType { get; private set; }
        public ObservableCollection<PropertyItem> Items { get; } = new ObservableCollection<PropertyItem>();
        /// <summary>The names of the favourite properties (checkedOnly) or of all properties.</summary>
        public string[] GetProperties(bool checkedOnly) {
            var result = new List<string>();
            foreach(var item in Items)
                if(!checkedOnly || item.IsChecked) result.Add(item.Name);
            return result.ToArray();
        }
    }
}
