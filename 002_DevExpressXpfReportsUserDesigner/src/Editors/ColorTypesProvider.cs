/*
 * Markup extension that gives XAML the four ColorType values in declaration order, for example as
 * a list of modes to choose from. Each call returns the same array held by this extension
 * instance.
 */
using System;
using System.Collections.Generic;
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
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors
{
    public class ColorTypesProvider : MarkupExtension
    {
        IEnumerable<ColorUITypeEditor.ColorType> types = new ColorUITypeEditor.ColorType[] {
		    ColorUITypeEditor.ColorType.None,
		    ColorUITypeEditor.ColorType.Custom,
		    ColorUITypeEditor.ColorType.Colors,
		    ColorUITypeEditor.ColorType.SystemColors,
        };

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return types;
        }
    }
}
