/*
 * Extends ColorPicker with an alpha slider, a horizontal canvas named PART_AColorArea whose thumb
 * offset maps to alpha 0–255. Pressing and dragging on that canvas moves the thumb and calls
 * UpdateColorFromThumbs. That method reads the base picker's private canvases through reflection
 * and rebuilds the whole HSB color, including alpha. Color changes and canvas resizes move the
 * thumb back to the current alpha. While a drag update runs, updateThumbsLocker keeps the resize
 * handler from moving the thumb again.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Internal;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Reflection;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    class ColorPickerEx : ColorPicker {
        /// <summary>
        /// Sizes in device-independent units. Offsets point at a thumb's left or top edge, so half
        /// the thumb size is added or subtracted to get its center.
        /// </summary>
        const double AThumbWidth = 10;
        const double XYThumbWidth = 21;
        const double XYThumbHeight = 21;
        const double ZThumbHeight = 10;

        private static readonly DependencyPropertyKey ActualAThumbOffsetPropertyKey;
        public static readonly DependencyProperty ActualAThumbOffsetProperty;

        public double ActualAThumbOffset {
            get { return (double)GetValue(ActualAThumbOffsetProperty); }
            private set { SetValue(ActualAThumbOffsetPropertyKey, value); }
        }

        static ColorPickerEx() {
            DependencyPropertyRegistrator<ColorPickerEx>.New()
                .RegisterReadOnly(d => d.ActualAThumbOffset, out ActualAThumbOffsetPropertyKey, out ActualAThumbOffsetProperty, 0d);
        }

        Canvas aColorArea;
        /// <summary>
        /// Looks up the alpha canvas before resubscribing, so the handlers attach to the canvas of
        /// the applied template.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            aColorArea = (Canvas)GetTemplateChild("PART_AColorArea");
            UnsubscribeEvents();
            SubscribeEvents();
        }

        protected override void OnColorChanged(System.Windows.Media.Color oldValue, System.Windows.Media.Color newValue) {
            base.OnColorChanged(oldValue, newValue);
            UpdateThumb();
        }

        protected override void SubscribeEvents() {
            base.SubscribeEvents();
            // Do runs only when the canvas exists, so a template without PART_AColorArea still
            // works, just with no alpha slider.
            aColorArea.Do(x => {
                x.SizeChanged += new SizeChangedEventHandler(OnAColorAreaSizeChanged);
                x.MouseLeftButtonDown += new MouseButtonEventHandler(OnAColorAreaMouseButtonDown);
                x.MouseLeftButtonUp += new MouseButtonEventHandler(OnAColorAreaMouseButtonUp);
                x.MouseMove += new MouseEventHandler(OnAColorAreaMouseMove);
            });
        }
        protected override void UnsubscribeEvents() {
            aColorArea.Do(x => {
                x.SizeChanged -= new SizeChangedEventHandler(OnAColorAreaSizeChanged);
                x.MouseLeftButtonDown -= new MouseButtonEventHandler(OnAColorAreaMouseButtonDown);
                x.MouseLeftButtonUp -= new MouseButtonEventHandler(OnAColorAreaMouseButtonUp);
                x.MouseMove -= new MouseEventHandler(OnAColorAreaMouseMove);
            });
            base.UnsubscribeEvents();
        }
        bool IsAThumbMoving { get; set; }
        void OnAColorAreaMouseMove(object sender, MouseEventArgs e) {
            if(IsAThumbMoving) MoveaThumb(e);
        }
        void OnAColorAreaMouseButtonUp(object sender, MouseButtonEventArgs e) {
            IsAThumbMoving = false;
            aColorArea.ReleaseMouseCapture();
        }
        /// <summary>
        /// Capturing the mouse keeps MouseMove events coming while dragging outside the canvas,
        /// until the button is released.
        /// </summary>
        void OnAColorAreaMouseButtonDown(object sender, MouseButtonEventArgs e) {
            IsAThumbMoving = true;
            aColorArea.CaptureMouse();
            MoveaThumb(e);
        }
        void OnAColorAreaSizeChanged(object sender, SizeChangedEventArgs e) {
            // Skipped while UpdateColorFromThumbs holds the locker.
            updateThumbsLocker.DoLockedActionIfNotLocked(UpdateThumb);
        }
        void UpdateThumb() {
            // With no color, or a canvas not yet measured, there is nothing to place the thumb
            // against.
            if(base.HSBColor == null || aColorArea == null || aColorArea.ActualWidth.IsZero())
                return;
            var w = this.aColorArea.ActualWidth;
            // Centers the thumb at the alpha fraction of the width. Example: width 200 and A=255
            // give 195; A=0 gives -5, so the thumb's center sits on the left edge.
            this.ActualAThumbOffset = (this.HSBColor.A / 255.0) * (w) - (AThumbWidth / 2);
        }
        void MoveaThumb(MouseEventArgs e) {
            var point = e.GetPosition(aColorArea);
            // Clamps the pointer to [0, width]. Example: X=250 on a 200-wide canvas gives 200, so
            // the offset is 195.
            var w = Math.Max(Math.Min(point.X, aColorArea.ActualWidth), 0);
            ActualAThumbOffset = w - (AThumbWidth / 2);
            updateThumbsLocker.DoLockedAction(UpdateColorFromThumbs);
        }
        /// <summary>
        /// Each value is recovered from a thumb's center over its canvas size. Example: alpha
        /// offset 195 on a 200-wide canvas gives 255*(5+195)/200 = 255. Brightness is inverted, so
        /// the top of the XY area gives 100. Returns early if any canvas is missing or has zero
        /// size.
        /// </summary>
        protected override void UpdateColorFromThumbs() {
            Canvas colorArea = GetColorArea();
            Canvas zColorArea = GetZColorArea();
            if(colorArea == null || colorArea.ActualWidth.IsZero() || colorArea.ActualHeight.IsZero())
                return;
            if(zColorArea == null || zColorArea.ActualHeight.IsZero())
                return;
            if(aColorArea == null || aColorArea.ActualWidth.IsZero())
                return;
            double width = colorArea.ActualWidth;
            double height = colorArea.ActualHeight;
            double zHeight = zColorArea.ActualHeight;
            double aWidth = aColorArea.ActualWidth;
            int s = Convert.ToInt32(100 * ((XYThumbWidth / 2 + ActualXYThumbXOffset) / width));
            int b = Math.Abs(100 - Convert.ToInt32(100 * ((XYThumbHeight / 2 + ActualXYThumbYOffset) / height)));
            int h = Convert.ToInt32(360 * ((ZThumbHeight / 2 + ActualZThumbOffset) / zHeight));
            int a = Convert.ToInt32(255 * ((ZThumbHeight / 2 + ActualAThumbOffset) / aWidth));
            // Sets HSBColor on the base class through reflection, using the h, s, b and a values
            // just computed.
            typeof(ColorPicker).GetProperty("HSBColor").SetValue(this, new HSBColor(h, s, b, a), null);
            // Snaps the alpha thumb to the position that matches the rounded alpha.
            UpdateThumb();
        }
        Canvas GetColorArea() {
            // Reads a private base field. With returns null when the field is not found, and
            // UpdateColorFromThumbs then stops.
            var fi = typeof(ColorPicker).GetField("colorArea", BindingFlags.NonPublic | BindingFlags.Instance);
            return fi.With(x => (Canvas)x.GetValue(this));
        }
        Canvas GetZColorArea() {
            var fi = typeof(ColorPicker).GetField("zColorArea", BindingFlags.NonPublic | BindingFlags.Instance);
            return fi.With(x => (Canvas)x.GetValue(this));
        }
        /// <summary>
        /// Shared by the resize handler and MoveaThumb to keep the thumb update from running again
        /// inside itself.
        /// </summary>
        readonly Locker updateThumbsLocker = new Locker();
    }
}
