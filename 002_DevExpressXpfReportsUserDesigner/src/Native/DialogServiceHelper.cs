/*
 * Shows a dialog whose service is built from a DataTemplate. Each call loads the IDialogService,
 * attaches it, and shows the dialog. If the owner is a SmartTagWindow, it suppresses closing the
 * smart tag while the dialog is open. Afterwards the static flag is set back to true and the
 * service is detached. The owner is the active designer window, falling back to the report model
 * itself.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System.Windows;
	using System.Windows.Markup;
	using DevExpress.Mvvm;
	using DevExpress.Mvvm.Native;
	using DevExpress.Mvvm.UI;
	using DevExpress.Mvvm.UI.Interactivity;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Xpf.Core;
	using DevExpress.Xpf.Core.Native;
	using DevExpress.Xpf.Printing.Native;
	using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
	using DevExpress.Xpf.Reports.UserDesigner.SmartTags.Native;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

	public static class DialogServiceHelper {
		public static MessageResult DoWithDialogServiceWithResult(this XtraReportDiagramItem reportModel, DataTemplate dialogTemplate, object viewModel, string title = null, MessageButton buttons = MessageButton.OKCancel) {
			MessageResult result = MessageResult.None;
			IDialogService dialogService = TemplateHelper.LoadFromTemplate<IDialogService>(dialogTemplate);
			// A template that yields no dialog service returns MessageResult.None without showing
			// anything.
			if(dialogService == null) return result;
			FrameworkElement owner = GetServiceOwner(reportModel) ?? reportModel;
			ServiceBase serviceBase = dialogService as ServiceBase;
			// This variant attaches the service to the report model itself rather than to the
			// owner.
			serviceBase.Do(x => x.Attach(reportModel));
			if(owner is SmartTagWindow) SmartTagWindow.ShouldCloseSmartTagOnWindowDeactivate = false;
			result = dialogService.ShowDialog(buttons, title, viewModel);
			// Reset to true after every dialog, whatever its value was before the call.
			SmartTagWindow.ShouldCloseSmartTagOnWindowDeactivate = true;
			serviceBase.Do(x => x.Detach());			
			return result;
		}
		public static void DoWithDialogService(this XtraReportDiagramItem reportModel, DataTemplate dialogTemplate, object viewModel, bool generateDialogCommands = true, string title = null, bool closeButtonVisible = false) {
			// A null template returns at once and shows nothing.
			if(dialogTemplate == null) return;
			IDialogService dialogService = TemplateHelper.LoadFromTemplate<IDialogService>(dialogTemplate);
			FrameworkElement owner = GetServiceOwner(reportModel) ?? reportModel;
			ServiceBase serviceBase = dialogService as ServiceBase;
			serviceBase.Do(x => x.Attach(owner));
			if(owner is SmartTagWindow) SmartTagWindow.ShouldCloseSmartTagOnWindowDeactivate = false;
			dialogService.Do(
				x => x.ShowDialog((generateDialogCommands ? UICommand.GenerateFromMessageBoxButton(MessageBoxButton.OKCancel, new DXDialogWindowMessageBoxButtonLocalizer()) : null), 
					null, viewModel)
			);
			SmartTagWindow.ShouldCloseSmartTagOnWindowDeactivate = true;
			serviceBase.Do(x => x.Detach());			
		}
		static FrameworkElement GetServiceOwner(XtraReportDiagramItem reportModel) {
			// The reportModel argument is not used. The owner comes only from the active window
			// finder.
			return ActiveWindowFinderBase<ReportDesignerActiveWindowFinder>.Instance.GetActiveWindow(null);
		}
	}
}
