/*
 * Abstract WPF control that opens a smart tag window for a diagram item when its toggle command
 * runs. Derived classes supply the owner item and the screen position of the window. The
 * SmartTagIsOpened dependency property tracks the open window, so only one window is open at a
 * time, and the window's Closed handler resets it. The toggle button is looked up from the control
 * template.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class XRSmartTagAdornerBase : Control {
		XtraReportDiagramItem reportModel;
		ICommand toggleSmartTagCommand;
		ToggleButton smartTagButton;

		public static readonly DependencyProperty SmartTagIsOpenedProperty;
		static XRSmartTagAdornerBase() {
			DependencyPropertyRegistrator<XRSmartTagAdornerBase>.New()
				 .Register(d => d.SmartTagIsOpened, out SmartTagIsOpenedProperty, false)
				 ;
		}
		protected XtraReportDiagramItem ReportModel { get { return reportModel; } }
		protected XRSmartTagAdornerBase(XtraReportDiagramItem reportModel) {
			GuardHelper.ArgumentNotNull(reportModel, "reportModel");
			this.reportModel = reportModel;
			this.toggleSmartTagCommand = DelegateCommandFactory.Create<MouseButtonEventArgs>(ToggleSmartTag);
			AdornerLayer.SetForceBoundsRounding(this, true);
		}
		public ICommand ToggleSmartTagCommand {
			get { return toggleSmartTagCommand; }
		}
		/// <summary>
		/// Marks the mouse event handled, selects the owner, then gets its view model. A missing
		/// view model throws even when a window is already open; an open window makes the method
		/// return before a second one is created.
		/// </summary>
		void ToggleSmartTag(MouseButtonEventArgs args) {
			args.Handled = true;
			var item = GetSmartTagOwner();
			reportModel.Diagram.SelectItem((DiagramItem)item);
			var vm = item.GetSmartTagViewModel(reportModel);
			if(vm == null)
				throw new ArgumentNullException("You need to override and implement the GetSmartTagViewModel method of your custom diagram item to provide it with the smart tag functionality.");
			if(SmartTagIsOpened)
				return;
			var window = new SmartTagWindow() { Padding = new Thickness() };
			window.ContentTemplate = item.SmartTagTemplate;
			window.Content = vm;
			window.SizeToContent = SizeToContent.WidthAndHeight;
			window.WindowStyle = WindowStyle.None;
			window.ResizeMode = ResizeMode.NoResize;
			window.ShowTitle = false;
			window.ShowIcon = false;
			var ptr = GetSmartTagWindowPosition();
			window.WindowStartupLocation = WindowStartupLocation.Manual;
			// Converts the screen point from device pixels to WPF units; both axes are divided by
			// the horizontal scale.
			window.Left = ptr.X / ScreenHelper.ScaleX;
			window.Top = ptr.Y / ScreenHelper.ScaleX;
			// The window is owned by the window that contains the report item.
			window.Owner = Window.GetWindow(reportModel);
			window.Show();
			// The handler is attached after Show, and the flag is set afterwards, so later toggles
			// do nothing until this window closes.
			window.Closed += (s, e) => SmartTagIsOpened = false;
			SmartTagIsOpened = true;
		}
		protected ToggleButton SmartTagButton { get { return smartTagButton; } }
		public bool SmartTagIsOpened {
			get { return (bool)GetValue(SmartTagIsOpenedProperty); }
			set { SetValue(SmartTagIsOpenedProperty, value); }
		}
		
		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			// SmartTagButton stays null until the template is applied and is null if the template
			// has no part with this name; a part of another type makes the cast throw.
			smartTagButton = (ToggleButton)GetTemplateChild("SmartTagButton");
		}
		protected abstract ISmartTagOwner GetSmartTagOwner();
		protected abstract Point GetSmartTagWindowPosition();
	}
}
