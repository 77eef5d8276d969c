// The handler of the chart structure tree's FocusedRowHandleChanging routed event.
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public delegate void FocusedRowHandleChangingEventHandler(object sender, FocusedRowHandleChangingEventArgs e);
}
