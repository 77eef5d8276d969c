/*
 * Color editor with four modes. EditValue is a nullable color, and SelectedColorType chooses how
 * the user picks it. On load, the mode is inferred from the value. Changing the mode moves the
 * value to the first color of the chosen list when it is not already in that list, or to
 * Transparent for None. Both color lists are built once through reflection over the WPF Colors
 * class and System.Drawing.SystemColors, then shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Linq.Expressions;
using DevExpress.XtraReports.UI;
using System.Windows;
using DevExpress.Mvvm.Native;
using System.Windows.Controls;
using DevExpress.Mvvm.UI;
using DevExpress.Utils;
using DevExpress.XtraReports.UserDesigner;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using System.Reflection;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class ColorUITypeEditor: Control<ColorUITypeEditor> {
        #region static
        public static readonly DependencyProperty EditValueProperty;
        public static readonly DependencyProperty SelectedColorTypeProperty;

        static ColorUITypeEditor() {
            var dReg = DependencyPropertyRegistrator<ColorUITypeEditor>.New();
            dReg.Register(d => d.EditValue, out EditValueProperty, (Color?)null);
            // Starts as Custom; each change runs OnColorTypeChanged.
            dReg.Register(d => d.SelectedColorType, out SelectedColorTypeProperty, ColorType.Custom,
                d => d.OnColorTypeChanged());
        }
        #endregion

        public Color? EditValue {
            get { return (Color?)GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }
        public ColorType SelectedColorType {
            get { return (ColorType)GetValue(SelectedColorTypeProperty); }
            set { SetValue(SelectedColorTypeProperty, value); }
        }

        static IEnumerable<ColorInfo> colors;
        static IEnumerable<ColorInfo> systemColors;

        /// <summary>
        /// Each list is built on first access and then reused.
        /// </summary>
        public static IEnumerable<ColorInfo> Colors { get { return colors ?? (colors = GetColors()); } }
        public static IEnumerable<ColorInfo> SystemColors { get { return systemColors ?? (systemColors = GetSystemColors()); } }

        public enum ColorType {
            None,
            Custom,
            Colors,
            SystemColors
        }
        public class ColorInfo {
            public Color Color { get; private set; }
            public string ColorName { get; private set; }
            public ColorInfo(Color color, string name) {
                this.Color = color;
                this.ColorName = name;
            }
        }

        public ColorUITypeEditor() {
            Loaded += OnLoaded;
        }

        readonly Locker nullValueLocker = new Locker();
        /// <summary>
        /// The handler removes itself, so the mode is inferred only once. For a null value the mode
        /// is set to None under nullValueLocker, so OnColorTypeChanged does not replace null with
        /// Transparent. The later comparisons against null are all false, so None remains. A value
        /// matching no list keeps the default Custom.
        /// </summary>
        void OnLoaded(object sender, RoutedEventArgs e) {
            Loaded -= OnLoaded;
            if(!EditValue.HasValue) {
                nullValueLocker.DoLockedAction(() => {
                    SelectedColorType = ColorType.None;
                });
            }

            // Named colors are tested before system colors, so a value found in both lists is
            // shown as a named color. Transparent is not in the named list and reaches the None
            // check below.
            if(Colors.Any(x => x.Color == EditValue)) {
                SelectedColorType = ColorType.Colors;
                return;
            }
            if(SystemColors.Any(x => x.Color == EditValue)) {
                SelectedColorType = ColorType.SystemColors;
                return;
            }
            if(EditValue == System.Windows.Media.Colors.Transparent) {
                SelectedColorType = ColorType.None;
                return;
            }
        }

        /// <summary>
        /// Custom leaves EditValue unchanged.
        /// </summary>
        void OnColorTypeChanged() {
            if(SelectedColorType == ColorType.Colors) {
                if(!Colors.Any(x => x.Color == EditValue))
                    EditValue = Colors.First().Color;
            }
            else if(SelectedColorType == ColorType.SystemColors) {
                if(!SystemColors.Any(x => x.Color == EditValue))
                    EditValue = SystemColors.First().Color;
            }
            else if(SelectedColorType == ColorType.None) {
                // Skipped while OnLoaded holds the locker, which keeps a null value null.
                nullValueLocker.DoLockedActionIfNotLocked(() => {
                    EditValue = System.Windows.Media.Colors.Transparent;
                });
            }
        }

        static IEnumerable<ColorInfo> GetColors() {
            var colors = new List<ColorInfo>();
            // Every static property of the WPF Colors class is read as a Color. Transparent is
            // left out and is represented by the None mode instead.
            var properties = typeof(System.Windows.Media.Colors).GetProperties();
            properties.ForEach(x => {
                var color = (Color)x.GetValue(null, null);
                if(color.Equals(System.Windows.Media.Colors.Transparent))
                    return;
                colors.Add(new ColorInfo(color, x.Name));
            });
            return colors;
        }
        static IEnumerable<ColorInfo> GetSystemColors() {
            var colors = new List<ColorInfo>();
            var properties = typeof(System.Drawing.SystemColors).GetProperties();
            properties.ForEach(x => {
                var gColor = (System.Drawing.Color)x.GetValue(null, null);
                // Converts each System.Drawing system color component by component to a WPF color.
                // The values are read on first access and then cached.
                var mColor = Color.FromArgb(gColor.A, gColor.R, gColor.G, gColor.B);
                colors.Add(new ColorInfo(mColor, x.Name));
            });
            return colors;
        }
    }
}
