// Stand-in for DevExpress (MVVM: service template properties, dialog commands, view model services and
// error helpers; WPF core helpers: theme resource lookup, colour converter), written from 002's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;

namespace DevExpress.Mvvm {
    /// <summary>Names the buttons of a dialog (OK, Cancel...).</summary>
    public interface IMessageBoxButtonLocalizer {
        string Localize(MessageResult button);
    }
    /// <summary>A button of a dialog: its caption, the result it stands for and whether it is the default or cancel button.</summary>
    public class UICommand {
        public object Id { get; set; }
        public object Caption { get; set; }
        public bool IsDefault { get; set; }
        public bool IsCancel { get; set; }
        public System.Windows.Input.ICommand Command { get; set; }
        /// <summary>The commands of a message box's buttons, captions from the localizer.</summary>
        public static List<UICommand> GenerateFromMessageBoxButton(MessageBoxButton button, IMessageBoxButtonLocalizer localizer) {
            var results = new List<MessageResult>();
            switch(button) {
                case MessageBoxButton.OK: results.Add(MessageResult.OK); break;
                case MessageBoxButton.OKCancel: results.Add(MessageResult.OK); results.Add(MessageResult.Cancel); break;
                case MessageBoxButton.YesNo: results.Add(MessageResult.Yes); results.Add(MessageResult.No); break;
                case MessageBoxButton.YesNoCancel: results.Add(MessageResult.Yes); results.Add(MessageResult.No); results.Add(MessageResult.Cancel); break;
            }
            return results.Select((x, i) => new UICommand {
                Id = x,
                Caption = localizer == null ? x.ToString() : localizer.Localize(x),
                IsDefault = i == 0,
                IsCancel = x == MessageResult.Cancel || (x == MessageResult.No && button == MessageBoxButton.YesNo)
            }).ToList();
        }
    }
    public static class DialogServiceExtensions {
        /// <summary>Shows the dialog with the commands' buttons (OK only when none) and gives the command picked; null when none was.</summary>
        public static UICommand ShowDialog(this IDialogService service, IEnumerable<UICommand> dialogCommands, string title, object viewModel) {
            var list = dialogCommands == null ? new List<UICommand>() : dialogCommands.ToList();
            var ids = list.Select(x => x.Id).OfType<MessageResult>().ToList();
            MessageButton buttons = ids.Contains(MessageResult.Yes) ? (ids.Contains(MessageResult.Cancel) ? MessageButton.YesNoCancel : MessageButton.YesNo)
                : ids.Contains(MessageResult.Cancel) ? MessageButton.OKCancel : MessageButton.OK;
            MessageResult result = service.ShowDialog(buttons, title, viewModel);
            return list.FirstOrDefault(x => x.Id is MessageResult && (MessageResult)x.Id == result);
        }
    }
}

namespace DevExpress.Mvvm.Native {
    public static class IDataErrorInfoHelper {
        /// <summary>True when the object reports an error, for itself or for one of its properties.</summary>
        public static bool HasErrors(this IDataErrorInfo owner) {
            if(owner == null) return false;
            if(!string.IsNullOrEmpty(owner.Error)) return true;
            return TypeDescriptor.GetProperties(owner).Cast<PropertyDescriptor>().Any(x => !string.IsNullOrEmpty(owner[x.Name]));
        }
    }
    /// <summary>A System.Drawing colour shown as a WPF colour and back.</summary>
    public class DrawingColorToMediaColorConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if(!(value is System.Drawing.Color)) return null;
            var c = (System.Drawing.Color)value;
            return System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            if(!(value is System.Windows.Media.Color)) return System.Drawing.Color.Empty;
            var c = (System.Windows.Media.Color)value;
            return System.Drawing.Color.FromArgb(c.A, c.R, c.G, c.B);
        }
    }
}

namespace DevExpress.Mvvm.POCO {
    /// <summary>Services registered for a view model (by its view), found by type.</summary>
    public interface ISupportServices {
        IList<object> Services { get; }
    }
    public static class POCOServiceExtensions {
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, List<object>> services = new System.Runtime.CompilerServices.ConditionalWeakTable<object, List<object>>();
        static IList<object> GetServices(object viewModel) {
            var owner = viewModel as ISupportServices;
            return owner != null ? owner.Services : services.GetOrCreateValue(viewModel);
        }
        /// <summary>Registers a service for the view model; the one registered last of a type wins.</summary>
        public static void RegisterService(this object viewModel, object service) { GetServices(viewModel).Add(service); }
        public static T GetService<T>(this object viewModel) where T : class {
            return viewModel == null ? null : GetServices(viewModel).OfType<T>().LastOrDefault();
        }
    }
}

namespace DevExpress.Mvvm.UI.Native {
    using DevExpress.Mvvm.UI;
    /// <summary>Registers a DataTemplate property that makes a service (a dialog, a message box...) when the owner needs one.</summary>
    public static class ServiceTemplatePropertyRegistrator {
        static DependencyProperty Register<T>(Expression<Func<T, DataTemplate>> property) {
            return DependencyProperty.Register(DevExpress.Mvvm.Native.ExpressionHelper.GetPropertyName(property), typeof(DataTemplate), typeof(T));
        }
        /// <summary>Loads the service from the owner's template, attaches it to the element given, runs the action and detaches it.</summary>
        static void DoWithService<TService>(DependencyObject owner, DependencyProperty property, DependencyObject serviceOwner, Action<TService> action) where TService : class {
            var template = (DataTemplate)owner.GetValue(property);
            var service = DevExpress.Xpf.Core.Native.TemplateHelper.LoadFromTemplate<TService>(template);
            if(service == null) return;
            var serviceBase = service as ServiceBase;
            if(serviceBase != null) serviceBase.Attach(serviceOwner ?? owner);
            try { action(service); } finally { if(serviceBase != null) serviceBase.Detach(); }
        }
        public static DependencyPropertyRegistrator<T> RegisterServiceTemplateProperty<T, TService>(this DependencyPropertyRegistrator<T> registrator, Expression<Func<T, DataTemplate>> property,
            out DependencyProperty dp, out Action<T, Action<TService>> accessor, Func<T, DependencyObject> getServiceOwner = null) where T : DependencyObject where TService : class {
            var p = dp = Register(property);
            accessor = (owner, action) => DoWithService(owner, p, getServiceOwner == null ? null : getServiceOwner(owner), action);
            return registrator;
        }
        public static DependencyPropertyRegistrator<T> RegisterServiceTemplateProperty<T, TService>(this DependencyPropertyRegistrator<T> registrator, Expression<Func<T, DataTemplate>> property,
            out DependencyProperty dp, out Action<T, Func<T, DependencyObject>, Action<TService>> accessor) where T : DependencyObject where TService : class {
            var p = dp = Register(property);
            accessor = (owner, getOwner, action) => DoWithService(owner, p, getOwner == null ? null : getOwner(owner), action);
            return registrator;
        }
    }
    /// <summary>The same registration for callers that pass the fields by ref.</summary>
    public static class ServiceTemplatePropertyRefRegistrator {
        public static DependencyPropertyRegistrator<T> RegisterServiceTemplateProperty<T, TService>(this DependencyPropertyRegistrator<T> registrator, Expression<Func<T, DataTemplate>> property,
            ref DependencyProperty dp, ref Action<T, Func<T, DependencyObject>, Action<TService>> accessor) where T : DependencyObject where TService : class {
            DependencyProperty p;
            Action<T, Func<T, DependencyObject>, Action<TService>> a;
            ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty(registrator, property, out p, out a);
            dp = p;
            accessor = a;
            return registrator;
        }
    }
}

namespace DevExpress.Xpf.Core {
    /// <summary>The captions of a dialog window's buttons.</summary>
    public class DXDialogWindowMessageBoxButtonLocalizer : DevExpress.Mvvm.IMessageBoxButtonLocalizer {
        public string Localize(DevExpress.Mvvm.MessageResult button) { return button.ToString(); }
    }
}

namespace DevExpress.Xpf.Core.Native {
    public static class ThemeResourceExtensions {
        /// <summary>The resource the element finds under the theme key (null when there is none or it is not a TResource).</summary>
        public static TResource FindResourceByThemeKey<TExtension, TKey, TResource>(this FrameworkElement element, TKey key)
            where TExtension : DevExpress.Xpf.Utils.Themes.ThemeKeyExtensionBase<TKey>, new() where TResource : class {
            return element == null ? null : element.TryFindResource(new TExtension { ResourceKey = key }) as TResource;
        }
    }
}

namespace DevExpress.Mvvm {
    public static class OpenFileDialogServiceExtensions {
        /// <summary>The full path of the file the user picked.</summary>
        public static string GetFullFileName(this IOpenFileDialogService service) { return service.FileName; }
        public static string GetFullFileName(this ISaveFileDialogService service) { return service.FileName; }
    }
}

namespace DevExpress.Mvvm.UI.Interactivity.Internal {
    public enum InteractionBehaviorInDesignMode { Default, AsInRuntime }
    /// <summary>Whether a behaviour works in the designer as it does at run time.</summary>
    public static class InteractionHelper {
        public static readonly DependencyProperty BehaviorInDesignModeProperty = DependencyProperty.RegisterAttached("BehaviorInDesignMode", typeof(InteractionBehaviorInDesignMode), typeof(InteractionHelper));
        public static InteractionBehaviorInDesignMode GetBehaviorInDesignMode(DependencyObject d) { return (InteractionBehaviorInDesignMode)d.GetValue(BehaviorInDesignModeProperty); }
        public static void SetBehaviorInDesignMode(DependencyObject d, InteractionBehaviorInDesignMode value) { d.SetValue(BehaviorInDesignModeProperty, value); }
    }
}

namespace DevExpress.Xpf.Core.Native {
    public static class DefaultStyleKeyHelper {
        static readonly DependencyProperty DefaultStyleKeyProperty = (DependencyProperty)typeof(FrameworkElement)
            .GetField("DefaultStyleKeyProperty", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(null);
        /// <summary>Makes the element take the theme style of the type given.</summary>
        public static void SetDefaultStyleKey(this FrameworkElement element, Type key) { element.SetValue(DefaultStyleKeyProperty, key); }
    }
}

namespace DevExpress.Xpf.Editors {
    public enum EditorStringId { ExpressionParameters, ExpressionFields, ExpressionFunctions, ExpressionOperators, ExpressionConstants }
    /// <summary>The texts of the editors (the expression editor's input type names).</summary>
    public static class EditorLocalizer {
        public static string GetString(EditorStringId id) { return id.ToString().Substring("Expression".Length); }
    }
}

namespace DevExpress.Xpf.DataAccess.Native {
    using DevExpress.Xpf.DataAccess.WaitForm;
    using DevExpress.Mvvm;
    /// <summary>Shows a failed connection's error.</summary>
    public class ConnectionExceptionHandler : ExceptionHandler {
        public ConnectionExceptionHandler(Action<Action<IMessageBoxService>> doWithMessageBoxService) : base(doWithMessageBoxService) { }
    }
    /// <summary>Shows a failed data load's error.</summary>
    public class LoaderExceptionHandler : ExceptionHandler {
        public LoaderExceptionHandler(Action<Action<IMessageBoxService>> doWithMessageBoxService) : base(doWithMessageBoxService) { }
    }
}

namespace DevExpress.Mvvm.Native {
    public static class GuardHelper {
        public static void ArgumentNotNull(object value, string argumentName) {
            if(value == null) throw new ArgumentNullException(argumentName);
        }
    }
}

namespace DevExpress.Mvvm.Native {
    public static partial class ListAdapter<T> {
        /// <summary>FromTwoLists whose first list already holds T, the second's item type named by the caller
        /// (FromTwoLists&lt;Band&gt;(controls, bands, ...)); second is an IList&lt;T2&gt; (typed loosely so that calls which
        /// name no type argument keep binding to FromTwoLists&lt;T1, T2&gt;).</summary>
        public static IList<T> FromTwoLists<T2>(IList<T> first, System.Collections.IEnumerable second, Func<T, bool> toFirst = null) where T2 : T {
            return FromTwoLists<T, T2>(first, (IList<T2>)second, toFirst);
        }
    }
}

namespace DevExpress.Mvvm.Native {
    public static class EnumerableIndexExtensions {
        /// <summary>The position of the item in the sequence (compared with Equals); -1 when absent.</summary>
        public static int IndexOf(this System.Collections.IEnumerable source, object item) {
            int index = 0;
            foreach(var current in source) {
                if(Equals(current, item)) return index;
                index++;
            }
            return -1;
        }
    }
}

namespace DevExpress.Mvvm.Native {
    public static partial class DictionaryExtensions {
        /// <summary>The value under the key, made by create and stored when absent.</summary>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> create) {
            TValue value;
            if(!dictionary.TryGetValue(key, out value))
                dictionary[key] = value = create();
            return value;
        }
    }
}

namespace DevExpress.Mvvm.POCO {
    using System.Reflection;
    public static class POCOCommandExtensions {
        /// <summary>A command that runs the view model's method the expression calls (with the command parameter when the
        /// method takes one); it can run while the view model's Can&lt;Method&gt;, if there is one, says so.</summary>
        public static System.Windows.Input.ICommand GetCommand<T>(this T viewModel, Expression<Action<T>> methodExpression) {
            var method = ((MethodCallExpression)methodExpression.Body).Method;
            var canMethod = viewModel.GetType().GetMethod("Can" + method.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Func<MethodInfo, object, object[]> args = (m, p) => m.GetParameters().Length == 0 ? null : new[] { p };
            return new DelegateCommand<object>(p => method.Invoke(viewModel, args(method, p)),
                p => canMethod == null || (bool)canMethod.Invoke(viewModel, args(canMethod, p)));
        }
    }
}
