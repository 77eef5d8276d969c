// Stand-ins for Silverlight-only control-layer members the client uses:
// - OpenFileDialog/SaveFileDialog (Silverlight flavour, System.Windows.Controls: File/Files are FileInfo, OpenFile());
//   there is no dialog host here: ShowDialog asks the static Chooser (a host or a test sets it), else the user
//   is taken to have cancelled.
// - DateTimeTypeConverter (Silverlight Toolkit): converts strings to DateTime in the current culture.
// - TreeViewExtensions (Silverlight Toolkit): container lookups over WPF's TreeView.
// - FocusManager.GetFocusedElement() with no scope, KeyEventArgs.PlatformKeyCode, BitmapImage.SetSource(Stream).
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace System.Windows.Controls
{
    /// <summary>
    /// Gives the client Silverlight-shaped members over WPF. The file dialogs let the static
    /// Chooser delegate pick the files or the path, and treat null, or no files, as a cancel. The
    /// tree helpers find item containers by walking ItemContainerGenerator level by level, so they
    /// reach only items whose containers already exist. The rest map key codes, focus, a watermark
    /// and bitmap loading onto WPF calls.
    /// </summary>
    public sealed class OpenFileDialog
    {
        /// <summary>Picks the files for a dialog; returns the files, or null when the user cancels.</summary>
        public static Func<OpenFileDialog, IEnumerable<FileInfo>> Chooser { get; set; }

        public string Filter { get; set; }

        public int FilterIndex { get; set; }

        public bool Multiselect { get; set; }

        public FileInfo File
        {
            get { return Files?.FirstOrDefault(); }
        }

        public IEnumerable<FileInfo> Files { get; private set; }

        public bool? ShowDialog()
        {
            var chosen = Chooser?.Invoke(this)?.ToList();
            if (chosen == null || chosen.Count == 0)
            {
                Files = null;
                return false;
            }
            Files = Multiselect ? chosen : chosen.Take(1).ToList();
            return true;
        }
    }

    public sealed class SaveFileDialog
    {
        /// <summary>Picks the path to save to; returns null when the user cancels.</summary>
        public static Func<SaveFileDialog, string> Chooser { get; set; }

        private string path;

        public string Filter { get; set; }

        public int FilterIndex { get; set; }

        public string DefaultExt { get; set; }

        public string DefaultFileName { get; set; }

        public string SafeFileName
        {
            get { return path == null ? null : Path.GetFileName(path); }
        }

        public bool? ShowDialog()
        {
            path = Chooser?.Invoke(this);
            return path != null;
        }

        public Stream OpenFile()
        {
            if (path == null)
            {
                throw new InvalidOperationException("No file was chosen");
            }
            return new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
        }
    }

    public class DateTimeTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text != null)
            {
                return DateTime.Parse(text, culture ?? CultureInfo.CurrentCulture);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is DateTime)
            {
                return ((DateTime)value).ToString(culture ?? CultureInfo.CurrentCulture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    public static class TreeViewExtensions
    {
        public static TreeViewItem GetContainerFromItem(this TreeView view, object item)
        {
            return FindContainer(view, item) as TreeViewItem;
        }

        public static void ExpandAll(this TreeView view)
        {
            SetExpanded(view, true);
        }

        public static void CollapseAll(this TreeView view)
        {
            SetExpanded(view, false);
        }

        /// <summary>Expands the items above the selected item, so it shows.</summary>
        public static void ExpandSelectedPath(this TreeView view)
        {
            view.GetSelectedContainer()?.ExpandPath();
        }

        private static void SetExpanded(ItemsControl control, bool expanded)
        {
            foreach (var container in control.GetDescendantContainers())
            {
                container.IsExpanded = expanded;
            }
        }

        /// <summary>Expands the item and every item above it.</summary>
        public static void ExpandPath(this TreeViewItem item)
        {
            for (DependencyObject current = item; current != null && !(current is TreeView); current = ItemsControl.ItemsControlFromItemContainer(current))
            {
                var treeViewItem = current as TreeViewItem;
                if (treeViewItem != null)
                {
                    treeViewItem.IsExpanded = true;
                }
            }
        }

        /// <summary>The data item a container shows.</summary>
        public static object GetItem(this TreeViewItem item)
        {
            var owner = ItemsControl.ItemsControlFromItemContainer(item);
            return owner == null ? item.DataContext : owner.ItemContainerGenerator.ItemFromContainer(item);
        }

        public static TreeViewItem GetSelectedContainer(this TreeView view)
        {
            return view.SelectedItem == null ? null : FindContainer(view, view.SelectedItem) as TreeViewItem;
        }

        public static TreeView GetParentTreeView(this DependencyObject element)
        {
            for (var parent = element == null ? null : GetParent(element); parent != null; parent = GetParent(parent))
            {
                var view = parent as TreeView;
                if (view != null)
                {
                    return view;
                }
            }
            return null;
        }

        public static void SetSelectedContainer(this TreeView view, TreeViewItem container)
        {
            if (container != null)
            {
                container.IsSelected = true;
            }
        }

        public static ScrollViewer GetScrollHost(this TreeView view)
        {
            return FindDescendant<ScrollViewer>(view);
        }

        public static IEnumerable<TreeViewItem> GetDescendantContainers(this ItemsControl control)
        {
            foreach (var item in control.Items)
            {
                var container = control.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (container != null)
                {
                    yield return container;
                    foreach (var descendant in GetDescendantContainers(container))
                    {
                        yield return descendant;
                    }
                }
            }
        }

        private static T FindDescendant<T>(DependencyObject element) where T : DependencyObject
        {
            var count = element is Visual ? VisualTreeHelper.GetChildrenCount(element) : 0;
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                var found = child as T ?? FindDescendant<T>(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            return (element is Visual ? VisualTreeHelper.GetParent(element) : null) ?? LogicalTreeHelper.GetParent(element);
        }

        private static DependencyObject FindContainer(ItemsControl parent, object item)
        {
            var container = parent.ItemContainerGenerator.ContainerFromItem(item);
            if (container != null)
            {
                return container;
            }
            foreach (var child in parent.Items)
            {
                var childContainer = parent.ItemContainerGenerator.ContainerFromItem(child) as ItemsControl;
                if (childContainer != null)
                {
                    container = FindContainer(childContainer, item);
                    if (container != null)
                    {
                        return container;
                    }
                }
            }
            return null;
        }
    }
}

namespace System.Windows.Controls.Primitives
{
    public static class SilverlightDatePickerTextBoxExtensions
    {
        /// <summary>The watermark text of a DatePickerTextBox (public in Silverlight, internal in WPF).</summary>
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.RegisterAttached("Watermark", typeof(object), typeof(SilverlightDatePickerTextBoxExtensions), new PropertyMetadata(null));

        /// <summary>
        /// The value sits in this separate attached property, not in WPF's internal
        /// DatePickerTextBox.Watermark, so WPF's default DatePicker template does not display it,
        /// whereas Silverlight's text box shows its Watermark.
        /// </summary>
        extension(DatePickerTextBox textBox)
        {
            public object Watermark
            {
                get { return textBox.GetValue(WatermarkProperty); }
                set { textBox.SetValue(WatermarkProperty, value); }
            }
        }
    }
}

namespace System.Windows.Input
{
    public static class SilverlightInputExtensions
    {
        extension(FocusManager)
        {
            /// <summary>The element with keyboard focus (Silverlight asks without a focus scope).</summary>
            public static object GetFocusedElement()
            {
                return Keyboard.FocusedElement;
            }
        }

        extension(Key)
        {
            /// <summary>Silverlight's Key.Unknown (a key with no Key value): WPF reports such keys as Key.None.</summary>
            public static Key Unknown
            {
                get { return Key.None; }
            }
        }

        extension(KeyEventArgs e)
        {
            /// <summary>The platform key code: the Win32 virtual key of the key.</summary>
            public int PlatformKeyCode
            {
                get { return KeyInterop.VirtualKeyFromKey(e.Key == Key.System ? e.SystemKey : e.Key); }
            }
        }
    }
}

namespace System.Windows.Media.Imaging
{
    public static class SilverlightImagingExtensions
    {
        public static void SetSource(this BitmapImage bitmap, Stream streamSource)
        {
            // WPF's BitmapImage accepts BeginInit only once, so this works only on a fresh bitmap
            // and a second SetSource throws, while Silverlight's SetSource can replace an image's
            // source; OnLoad reads the whole stream during EndInit.
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.StreamSource = streamSource;
            bitmap.EndInit();
        }
    }
}
