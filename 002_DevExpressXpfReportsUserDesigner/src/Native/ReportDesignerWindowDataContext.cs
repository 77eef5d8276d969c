/*
 * Binding context for a designer window that holds the ReportDesigner and releases it when
 * OnWindowClosedCommand runs, because that command's action is Dispose.
 */
using System;
using DevExpress.Mvvm;
using System.Windows.Input;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public sealed class ReportDesignerWindowDataContext : BindableBase, IDisposable {
		ICommand onWindowClosedCommand;
		public ReportDesignerWindowDataContext(ReportDesigner designer) {
			Designer = designer;
		}
		public void Dispose() {
			// SetProperty raises a change notification, so bindings see the designer become null.
			Designer = null;
		}
		public ICommand OnWindowClosedCommand {
			get {
				// Created on first access and then cached; the false argument keeps the WPF
				// CommandManager from requerying CanExecute.
				if(onWindowClosedCommand == null)
					onWindowClosedCommand = new DelegateCommand(Dispose, false);
				return onWindowClosedCommand;
			}
		}
		ReportDesigner designer;
		public ReportDesigner Designer {
			get { return designer; }
			set { SetProperty(ref designer, value, () => Designer); }
		}
	}
}
