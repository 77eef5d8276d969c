// Stand-in for System.Windows.Controls.BusyIndicator (Silverlight Toolkit): a content control that lays a
// "busy" overlay with BusyContent over its content while IsBusy is true.
namespace System.Windows.Controls
{
    /// <summary>
    /// Holds the busy-overlay settings as dependency properties and, through the IsBusy change
    /// callback, tracks in IsContentVisible whether the overlay counts as shown.
    /// </summary>
    public class BusyIndicator : ContentControl
    {
        /// <summary>
        /// IsContentVisible follows IsBusy at once here, and DisplayAfter is never read; the
        /// Toolkit control waits DisplayAfter on a timer before it shows the overlay.
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register(nameof(IsBusy), typeof(bool), typeof(BusyIndicator), new PropertyMetadata(false, (d, e) => ((BusyIndicator)d).IsContentVisible = (bool)e.NewValue));

        public static readonly DependencyProperty BusyContentProperty =
            DependencyProperty.Register(nameof(BusyContent), typeof(object), typeof(BusyIndicator), new PropertyMetadata(null));

        public static readonly DependencyProperty BusyContentTemplateProperty =
            DependencyProperty.Register(nameof(BusyContentTemplate), typeof(DataTemplate), typeof(BusyIndicator), new PropertyMetadata(null));

        public static readonly DependencyProperty DisplayAfterProperty =
            DependencyProperty.Register(nameof(DisplayAfter), typeof(TimeSpan), typeof(BusyIndicator), new PropertyMetadata(TimeSpan.FromSeconds(0.1)));

        public static readonly DependencyProperty OverlayStyleProperty =
            DependencyProperty.Register(nameof(OverlayStyle), typeof(Style), typeof(BusyIndicator), new PropertyMetadata(null));

        public static readonly DependencyProperty ProgressBarStyleProperty =
            DependencyProperty.Register(nameof(ProgressBarStyle), typeof(Style), typeof(BusyIndicator), new PropertyMetadata(null));

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public object BusyContent
        {
            get { return GetValue(BusyContentProperty); }
            set { SetValue(BusyContentProperty, value); }
        }

        public DataTemplate BusyContentTemplate
        {
            get { return (DataTemplate)GetValue(BusyContentTemplateProperty); }
            set { SetValue(BusyContentTemplateProperty, value); }
        }

        public TimeSpan DisplayAfter
        {
            get { return (TimeSpan)GetValue(DisplayAfterProperty); }
            set { SetValue(DisplayAfterProperty, value); }
        }

        public Style OverlayStyle
        {
            get { return (Style)GetValue(OverlayStyleProperty); }
            set { SetValue(OverlayStyleProperty, value); }
        }

        /// <summary>True while the busy overlay is shown.</summary>
        protected bool IsContentVisible { get; set; }

        public Style ProgressBarStyle
        {
            get { return (Style)GetValue(ProgressBarStyleProperty); }
            set { SetValue(ProgressBarStyleProperty, value); }
        }
    }
}
