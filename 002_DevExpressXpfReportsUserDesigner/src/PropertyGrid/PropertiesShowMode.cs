/*
 * Declares the three modes in which the property grid can list properties: Common, Favorites and
 * Expressions. Common has value zero and is the enum's default.
 */
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.DataAccess;
using DevExpress.Utils.Themes;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core.Native;
using DevExpress.XtraReports.Parameters;
using DevExpress.Xpf.Reports.UserDesigner.Descriptor;
using DevExpress.XtraPivotGrid;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native;
using DevExpress.XtraPivotGrid.Data;
using DevExpress.Utils.Drawing;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.PropertyGrid {
    /// <summary>
    /// The members take the values 0, 1 and 2 in order, so reordering them changes any stored or
    /// compared numeric value.
    /// </summary>
    public enum PropertiesShowMode { Common, Favorites, Expressions }
}
