// Stand-in for System.Windows.Controls.ChildWindow (Silverlight SDK, System.Windows.Controls.dll): a modal
// window drawn inside the plug-in. Here it is a content control that keeps its open state, asks Closing
// before it closes, and reports Closed; setting DialogResult closes it, as in Silverlight.
using System.ComponentModel;

namespace System.Windows.Controls
{
    /// <summary>
    /// Show marks the window open; Close lets Closing cancel, else collapses the window and raises
    /// Closed; a changed DialogResult closes it.
    /// </summary>
    public class ChildWindow : ContentControl
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(object), typeof(ChildWindow), new PropertyMetadata(null));

        public static readonly DependencyProperty HasCloseButtonProperty =
            DependencyProperty.Register(nameof(HasCloseButton), typeof(bool), typeof(ChildWindow), new PropertyMetadata(true));

        private bool? dialogResult;

        public event EventHandler Closed;

        public event EventHandler<CancelEventArgs> Closing;

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public bool HasCloseButton
        {
            get { return (bool)GetValue(HasCloseButtonProperty); }
            set { SetValue(HasCloseButtonProperty, value); }
        }

        public System.Windows.Media.Brush OverlayBrush { get; set; }

        public double OverlayOpacity { get; set; }

        /// <summary>True between Show and Close.</summary>
        public bool IsOpen { get; private set; }

        public bool? DialogResult
        {
            get { return dialogResult; }
            set
            {
                if (dialogResult != value)
                {
                    dialogResult = value;
                    Close();
                }
            }
        }

        /// <summary>
        /// Silverlight shows the window in a popup over the plug-in; here it only becomes visible
        /// where it already sits in a tree.
        /// </summary>
        public void Show()
        {
            IsOpen = true;
            Visibility = Visibility.Visible;
            OnOpened();
        }

        public void Close()
        {
            if (!IsOpen)
            {
                return;
            }
            var e = new CancelEventArgs();
            OnClosing(e);
            if (e.Cancel)
            {
                return;
            }
            IsOpen = false;
            Visibility = Visibility.Collapsed;
            OnClosed(EventArgs.Empty);
        }

        protected virtual void OnOpened()
        {
        }

        protected virtual void OnClosing(CancelEventArgs e)
        {
            Closing?.Invoke(this, e);
        }

        protected virtual void OnClosed(EventArgs e)
        {
            Closed?.Invoke(this, e);
        }
    }
}
