/*
 * Report designer view that hosts documents as tabs and exposes three styling properties: a style
 * for new windows, whether the window closes with its last tab, and a hidden tab drag-drop mode. A
 * class-wide handler stops access keys from activating the designer's document tabs unless Alt is
 * held.
 */
using DevExpress.Mvvm.Native;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Internal;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.XtraReports.Native;
using ContentAlignment = DevExpress.XtraReports.UI.ContentAlignment;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public class ReportDesignerBrowserView : ReportDesignerDocumentsViewBase {
		public static readonly DependencyProperty NewWindowStyleProperty;
		public static readonly DependencyProperty CloseWindowWhenLastTabIsClosedProperty;
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static readonly DependencyProperty TabDragDropModeProperty;
		static ReportDesignerBrowserView() {
			// A class handler fires for every DXTabItem in the application, so OnAccessKeyPressed
			// must filter down to tabs that belong to this view.
			EventManager.RegisterClassHandler(typeof(DXTabItem), AccessKeyManager.AccessKeyPressedEvent, new AccessKeyPressedEventHandler(OnAccessKeyPressed));
			// Defaults are a null NewWindowStyle, CloseWindowWhenLastTabIsClosed set to true, and
			// TabDragDropMode set to None.
			DependencyPropertyRegistrator<ReportDesignerBrowserView>.New()
				.Register(d => d.NewWindowStyle, out NewWindowStyleProperty, null)
				.Register(d => d.CloseWindowWhenLastTabIsClosed, out CloseWindowWhenLastTabIsClosedProperty, true)
				.Register(d => d.TabDragDropMode, out TabDragDropModeProperty, TabControlDragDropMode.None)
				.OverrideDefaultStyleKey();
		}
		/// <summary>
		/// Swallows the access key only when the tab sits inside a ReportDesignerBrowserView and
		/// shows a DesignerPaneDocumentContent; With returns null for a non-tab sender, so such
		/// senders pass through.
		/// </summary>
		static void OnAccessKeyPressed(object sender, AccessKeyPressedEventArgs e) {
			var dxTabItem = sender as DXTabItem;
			var designerView = dxTabItem.With(LayoutHelper.FindParentObject<ReportDesignerBrowserView>);
			var designerContent = dxTabItem.With(x => x.DataContext as DesignerPaneDocumentContent);
			if (designerView != null && designerContent != null && !Keyboard.Modifiers.HasFlag(ModifierKeys.Alt)) {
				// Clearing Target and marking the event handled keeps a bare mnemonic keystroke
				// from selecting the tab.
				e.Target = null;
				e.Handled = true;
			}
		}
		public bool CloseWindowWhenLastTabIsClosed {
			get { return (bool)GetValue(CloseWindowWhenLastTabIsClosedProperty); }
			set { SetValue(CloseWindowWhenLastTabIsClosedProperty, value); }
		}
		public Style NewWindowStyle {
			get { return (Style)GetValue(NewWindowStyleProperty); }
			set { SetValue(NewWindowStyleProperty, value); }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public TabControlDragDropMode TabDragDropMode {
			get { return (TabControlDragDropMode)GetValue(TabDragDropModeProperty); }
			set { SetValue(TabDragDropModeProperty, value); }
		}
	}
}
