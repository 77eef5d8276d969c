// Stand-in for DevExpress (Editors part): the few core helpers outside the editor namespaces that 002's
// editors and wizard behaviours call (locker, layout-tree search, template loading, text alignment split,
// numeric type checks, data-source-wizard customization model), written from 002's calls.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Core {
    public sealed partial class Locker {
        // Runs the action under the lock, unless a locked action is already running (no re-entry).
        public void DoLockedActionIfNotLocked(Action action) { if(!IsLocked) DoLockedAction(action); }
    }
}

namespace DevExpress.Xpf.Core.Native {
    // Finds elements in the logical and visual trees.
    public static class LayoutHelper {
        public static DependencyObject GetParent(DependencyObject element, bool useLogicalTree = false) {
            if(element == null) return null;
            DependencyObject parent = null;
            if(element is Visual || element is System.Windows.Media.Media3D.Visual3D)
                parent = VisualTreeHelper.GetParent(element);
            if(parent == null && useLogicalTree || parent == null && !(element is Visual))
                parent = LogicalTreeHelper.GetParent(element);
            if(parent == null && element is FrameworkElement)
                parent = ((FrameworkElement)element).Parent ?? ((FrameworkElement)element).TemplatedParent;
            return parent;
        }
        public static DependencyObject FindLayoutOrVisualParentObject(DependencyObject child, Predicate<DependencyObject> predicate, bool useLogicalTree = false) {
            for(DependencyObject element = child; element != null; element = GetParent(element, useLogicalTree))
                if(predicate(element)) return element;
            return null;
        }
        public static T FindParentObject<T>(DependencyObject child) where T : class {
            return FindLayoutOrVisualParentObject(child, x => x is T, true) as T;
        }
        public static T FindElementByType<T>(FrameworkElement root) where T : FrameworkElement {
            return FindElement(root, x => x is T) as T;
        }
        public static FrameworkElement FindElementByName(FrameworkElement root, string name) {
            return FindElement(root, x => x.Name == name);
        }
        public static FrameworkElement FindElement(FrameworkElement root, Predicate<FrameworkElement> predicate) {
            if(root == null) return null;
            if(predicate(root)) return root;
            int count = VisualTreeHelper.GetChildrenCount(root);
            for(int i = 0; i < count; i++) {
                var found = FindElement(VisualTreeHelper.GetChild(root, i) as FrameworkElement, predicate);
                if(found != null) return found;
            }
            return null;
        }
    }
    public static class TemplateHelper {
        public static T LoadFromTemplate<T>(FrameworkTemplate template) where T : class {
            return template == null ? null : template.LoadContent() as T;
        }
    }
    public static class EditorsDoubleExtensions {
        public static bool IsZero(this double value) { return Math.Abs(value) < 1e-10; }
    }
}

namespace DevExpress.XtraPrinting {
    // Vertical position (Top/Middle/Bottom) times horizontal position (Left/Center/Right/Justify);
    // zero is no alignment.
    public enum TextAlignment {
        /// <summary>
        /// DevExpress gives these members bit values that follow System.Drawing.ContentAlignment
        /// (TopLeft 1, TopCenter 2, TopRight 4, MiddleLeft 16 and so on, with the Justify members
        /// between them), but this stub numbers them 1 to 12, row by row. The arithmetic in
        /// DrawingConverter works only with this 1 to 12 numbering.
        /// </summary>
        TopLeft = 1, TopCenter = 2, TopRight = 3, TopJustify = 4,
        MiddleLeft = 5, MiddleCenter = 6, MiddleRight = 7, MiddleJustify = 8,
        BottomLeft = 9, BottomCenter = 10, BottomRight = 11, BottomJustify = 12
    }
}

namespace DevExpress.Xpf.Printing.Native {
    using DevExpress.XtraPrinting;
    // Splits an XtraPrinting text alignment into WPF horizontal/vertical alignments and joins them back.
    public static class DrawingConverter {
        public static HorizontalAlignment GetHorizontalAlignment(TextAlignment alignment) {
            // With the stub's numbering, MiddleRight (7) gives (7 - 1) % 4 = 2, which is Right,
            // and (7 - 1) / 4 = 1, which is Center. A zero value gives -1 here and -1 / 4 = 0 in
            // the vertical split, so it falls to Left and Top. DevExpress's bit values would not
            // split this way.
            switch(((int)alignment - 1) % 4) {
                case 1: return HorizontalAlignment.Center;
                case 2: return HorizontalAlignment.Right;
                case 3: return HorizontalAlignment.Stretch;
                default: return HorizontalAlignment.Left;
            }
        }
        public static VerticalAlignment GetVerticalAlignment(TextAlignment alignment) {
            switch(((int)alignment - 1) / 4) {
                case 1: return VerticalAlignment.Center;
                case 2: return VerticalAlignment.Bottom;
                default: return VerticalAlignment.Top;
            }
        }
        public static TextAlignment ToXtraPrintingTextAlignment(HorizontalAlignment horizontal, VerticalAlignment vertical) {
            int h = horizontal == HorizontalAlignment.Center ? 1 : horizontal == HorizontalAlignment.Right ? 2 : horizontal == HorizontalAlignment.Stretch ? 3 : 0;
            int v = vertical == VerticalAlignment.Center ? 1 : vertical == VerticalAlignment.Bottom ? 2 : 0;
            return (TextAlignment)(v * 4 + h + 1);
        }
        public static System.Windows.TextAlignment GetWpfTextAlignment(TextAlignment alignment) {
            switch(GetHorizontalAlignment(alignment)) {
                case HorizontalAlignment.Center: return System.Windows.TextAlignment.Center;
                case HorizontalAlignment.Right: return System.Windows.TextAlignment.Right;
                case HorizontalAlignment.Stretch: return System.Windows.TextAlignment.Justify;
                default: return System.Windows.TextAlignment.Left;
            }
        }
        public static TextAlignment ToXtraPrintingTextAlignment(System.Windows.TextAlignment horizontal, VerticalAlignment vertical) {
            HorizontalAlignment h = horizontal == System.Windows.TextAlignment.Center ? HorizontalAlignment.Center
                : horizontal == System.Windows.TextAlignment.Right ? HorizontalAlignment.Right
                : horizontal == System.Windows.TextAlignment.Justify ? HorizontalAlignment.Stretch : HorizontalAlignment.Left;
            return ToXtraPrintingTextAlignment(h, vertical);
        }
    }
}

namespace DevExpress.XtraPrinting.Native {
    public static class PSNativeMethods {
        public static bool IsFloatType(Type type) {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type == typeof(float) || type == typeof(double) || type == typeof(decimal);
        }
        public static bool IsNumericalType(Type type) {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if(type == null || type.IsEnum) return false;
            switch(Type.GetTypeCode(type)) {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }
    }
}

namespace DevExpress.Xpf.DataAccess.DataSourceWizard {
    using DevExpress.DataAccess.Wizard.Model;
    // What a data-source-wizard customization may change before the wizard starts.
    public class DataSourceWizardCustomizationModel {
        public IDataSourceModel Model { get; set; }
        public Type StartPage { get; set; }
    }
}

namespace DevExpress.Data.TreeList { static class EditorsNamespaceHolder { } }
namespace DevExpress.Data.Linq { static class EditorsNamespaceHolder { } }
namespace DevExpress.Data.Linq.Helpers { static class EditorsNamespaceHolder { } }

namespace DevExpress.Utils {
    // Base of value objects whose state is set once in the constructor.
    public abstract class ImmutableObject { }
}
namespace DevExpress.Utils.Drawing { static class EditorsNamespaceHolder { } }
namespace DevExpress.Utils.Themes { static class EditorsNamespaceHolder { } }
namespace DevExpress.XtraPivotGrid.Data { static class EditorsNamespaceHolder { } }

namespace DevExpress.XtraReports.Wizards {
    using System.Collections.Generic;
    public partial class MasterDetailQueryInfo {
        // The queries this query is related to (its detail queries); a checked one takes part in the report.
        public List<MasterDetailQueryInfo> Relations { get; } = new List<MasterDetailQueryInfo>();
        public bool Checked { get; set; }
    }
}
namespace DevExpress.XtraReports.Wizards.Presenters {
    public partial class MasterDetailFieldModel {
        public bool IsCollection { get; set; }
    }
}
namespace DevExpress.XtraReports.Wizards.Templates {
    public partial class TemplateField {
        public Type Type { get; set; }
        public bool IsBindingValue { get; set; }
    }
}
namespace DevExpress.Mvvm.UI.Native {
    using System.Linq.Expressions;
    public static class EditorsDependencyPropertyRegistratorExtensions {
        public static DependencyPropertyRegistrator<T> Register<T, TProp>(this DependencyPropertyRegistrator<T> registrator, Expression<Func<T, TProp>> property, out DependencyProperty dp, TProp defaultValue, FrameworkPropertyMetadataOptions? frameworkOptions) {
            return registrator.Register(property, out dp, defaultValue, frameworkOptions ?? FrameworkPropertyMetadataOptions.None);
        }
        public static DependencyPropertyRegistrator<T> RegisterAttached<T, TOwner, TProp>(this DependencyPropertyRegistrator<T> registrator, Expression<Func<TOwner, TProp>> getter, out DependencyProperty dp, TProp defaultValue, Action<TOwner> changed, FrameworkPropertyMetadataOptions frameworkOptions = FrameworkPropertyMetadataOptions.None) where TOwner : DependencyObject {
            return registrator.RegisterAttached(getter, out dp, defaultValue, (TOwner d, DependencyPropertyChangedEventArgs e) => changed(d), frameworkOptions);
        }
    }
}

namespace DevExpress.Xpf.Core.Native {
    // Marks a static dependency property field that the consistency check of registrations skips.
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class IgnoreDependencyPropertiesConsistencyCheckerAttribute : Attribute { }
}
namespace DevExpress.Mvvm.UI.Native {
    using DevExpress.Mvvm.UI.Interactivity;
    // A service behaviour that follows the window its element is in.
    public abstract class WindowAwareServiceBase : Behavior<FrameworkElement> {
        Window actualWindow;
        public Window ActualWindow { get { return actualWindow; } }
        protected override void OnAttached() {
            base.OnAttached();
            AssociatedObject.Loaded += OnLoaded;
        }
        protected override void OnDetaching() {
            AssociatedObject.Loaded -= OnLoaded;
            base.OnDetaching();
        }
        void OnLoaded(object sender, RoutedEventArgs e) {
            var oldWindow = actualWindow;
            actualWindow = Window.GetWindow(AssociatedObject);
            if(oldWindow != actualWindow) OnActualWindowChanged(oldWindow);
        }
        protected abstract void OnActualWindowChanged(Window oldWindow);
    }
}

namespace DevExpress.Mvvm.UI {
    // Turns an event's arguments into a command parameter.
    public interface IEventArgsConverter {
        object Convert(object sender, object args);
    }
}
namespace DevExpress.Xpf.Printing {
    using System.Collections.Generic;
    // An inplace editor that editable report fields may use: its name and the category it is listed under.
    public class InplaceEditorInfo {
        public InplaceEditorInfo(string editorName, string category) { EditorName = editorName; Category = category; }
        public string EditorName { get; private set; }
        public string Category { get; private set; }
    }
    // The registry of inplace editors for editable report fields.
    public class EditingFieldExtensions {
        static readonly EditingFieldExtensions instance = new EditingFieldExtensions();
        public static EditingFieldExtensions Instance { get { return instance; } }
        readonly List<InplaceEditorInfo> textEditors = new List<InplaceEditorInfo>();
        public void RegisterEditorInfo(InplaceEditorInfo editorInfo) { textEditors.Add(editorInfo); }
        public IEnumerable<InplaceEditorInfo> GetTextInplaceEditors() { return textEditors.ToArray(); }
    }
}
namespace DevExpress.Mvvm.Native {
    public static partial class MayBe {
        // Applies the evaluator to a string that is not null or empty; otherwise gives null.
        public static string WithString(this string input, Func<string, string> evaluator) {
            return string.IsNullOrEmpty(input) ? null : evaluator(input);
        }
    }
}
namespace DevExpress.Mvvm {
    // The window that hosts the view.
    public interface ICurrentWindowService {
        /// <summary>
        /// This stub's interface has only Close, unlike the DevExpress ICurrentWindowService, which
        /// also declares Activate, Hide, Show and SetWindowState.
        /// </summary>
        void Close();
    }
}
namespace DevExpress.Mvvm.UI {
    using System.Windows.Input;
    using DevExpress.Mvvm.UI.Interactivity;
    // Behaviour giving a view model its window: Close closes it; ClosingCommand runs when it closes.
    public class CurrentWindowService : Behavior<FrameworkElement>, DevExpress.Mvvm.ICurrentWindowService {
        Window window;
        public ICommand ClosingCommand { get; set; }
        protected override void OnAttached() {
            base.OnAttached();
            AssociatedObject.Loaded += OnLoaded;
            OnLoaded(null, null);
        }
        protected override void OnDetaching() {
            AssociatedObject.Loaded -= OnLoaded;
            if(window != null) window.Closing -= OnClosing;
            base.OnDetaching();
        }
        void OnLoaded(object sender, RoutedEventArgs e) {
            var newWindow = Window.GetWindow(AssociatedObject);
            if(newWindow == window) return;
            if(window != null) window.Closing -= OnClosing;
            window = newWindow;
            if(window != null) window.Closing += OnClosing;
        }
        void OnClosing(object sender, System.ComponentModel.CancelEventArgs e) {
            if(ClosingCommand != null && ClosingCommand.CanExecute(e)) ClosingCommand.Execute(e);
        }
        public void Close() { (window ?? Window.GetWindow(AssociatedObject))?.Close(); }
        /// <summary>The window the element is shown in.</summary>
        public Window ActualWindow { get { return window ?? (AssociatedObject == null ? null : Window.GetWindow(AssociatedObject)); } }
    }
}

namespace DevExpress.Xpf.Core {
    public static class XamlTemplateHelper {
        // Builds the object a template describes; a template that builds something else gives null.
        public static T CreateObjectFromTemplate<T>(this DataTemplate template) where T : class {
            return template == null ? null : template.LoadContent() as T;
        }
    }
}
namespace DevExpress.Mvvm.UI {
    using System.Collections.Generic;
    public static partial class LayoutTreeHelper {
        // The element's visual parents, nearest first, up to (not past) stopNode.
        public static IEnumerable<DependencyObject> GetVisualParents(this DependencyObject child, DependencyObject stopNode = null) {
            for(var parent = child == null ? null : System.Windows.Media.VisualTreeHelper.GetParent(child); parent != null; parent = System.Windows.Media.VisualTreeHelper.GetParent(parent)) {
                yield return parent;
                if(parent == stopNode) yield break;
            }
        }
    }
}
namespace DevExpress.Xpf.Core {
    // The virtualizing panel of DevExpress item lists.
    public class DXVirtualizingStackPanel : System.Windows.Controls.VirtualizingStackPanel { }
}
