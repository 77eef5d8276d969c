using System;
using System.Windows;
using System.Windows.Media;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner {
    /// <summary>Adds a toolbox tool for a report control type, with its icon and default size.</summary>
    public interface IToolBoxItemFactory {
        void Register<T>(ImageSource icon, Size size) where T : XRControl, new();
        void Register<T>(ImageSource icon, Func<XRDiagramControl, Size> getDefaultSizeFunc) where T : XRControl, new();
    }
}
