/*
 * A scroll viewer that mirrors its horizontal scroll bar whenever its flow direction is not
 * left-to-right, together with a markup extension that creates a new XRModelToStatusInfoConverter
 * each time it is used. After the template is applied, the bar found by its template part name
 * gets a one-way binding from its own FlowDirection to its RenderTransform, and a private
 * converter turns the direction into a transform.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class XRModelToStatusInfoConverterExtension : System.Windows.Markup.MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new XRModelToStatusInfoConverter();
        }
    }

    public class XRScrollViewer : ScrollViewer
    {
        private class FlowDirectionToRenderTransformConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                var flowDirection = value as FlowDirection?;
                if(flowDirection.HasValue && flowDirection.Value != FlowDirection.LeftToRight)
                    return new ScaleTransform(-1, 1);

                return null;
            }

            object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var horizontalScrollBar = GetTemplateChild("PART_HorizontalScrollBar") as ScrollBar;
            // Templates that lack this part are left unchanged.
            if(horizontalScrollBar == null)
                return;

            // Centring the origin makes the flip mirror the bar in place rather than about its
            // left edge.
            horizontalScrollBar.RenderTransformOrigin = new Point(0.5, 0.5);
            horizontalScrollBar.SetBinding(RenderTransformProperty, new Binding
            {
                Path = new PropertyPath(FlowDirectionProperty),
                Source = horizontalScrollBar,
                Mode = BindingMode.OneWay,
                Converter = new FlowDirectionToRenderTransformConverter()
            });
        }
    }
}
