/*
 * Smart tag popup window that closes itself when it loses activation, except when the deactivation
 * comes from a window it owns. A class handler on every Window's Loaded event clears a shared
 * static flag when such an owned window loads. OnDeactivated consumes that flag once, so the next
 * deactivation closes the smart tag again.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
    public class SmartTagWindow : DXWindow {
        static bool shouldCloseSmartTagOnWindowDeactivate = true;

        static SmartTagWindow() {
            EventManager.RegisterClassHandler(typeof(Window), FrameworkElement.LoadedEvent, new RoutedEventHandler(WindowLoaded));
        }

        public SmartTagWindow() {
            ShowInTaskbar = false;
            // Content must be a SmartTagViewModelBase; its property-change subscriptions follow
            // the window's load and unload.
            Loaded += (s, e) => ((SmartTagViewModelBase)Content).SubscribeToPropertiesChanged();
            Unloaded += (s, e) => ((SmartTagViewModelBase)Content).UnSubscribeFromPropertiesChanged();
        }

        internal static bool ShouldCloseSmartTagOnWindowDeactivate {
            get { return shouldCloseSmartTagOnWindowDeactivate; }
            set { shouldCloseSmartTagOnWindowDeactivate = value; }
        }

        protected override void OnDeactivated(EventArgs e) {
            base.OnDeactivated(e);
            if (!shouldCloseSmartTagOnWindowDeactivate) {
                // The flag is reset so that only one deactivation is skipped per owned-window
                // load.
                shouldCloseSmartTagOnWindowDeactivate = true;
                return;
            }
            Action closeWindow = () => {
                // Closing is queued on the dispatcher rather than run inside the deactivation
                // handler, and the owner is cleared before Close.
                Owner = null;
                Close();
            };
            var dispatcher = Dispatcher ?? Dispatcher.CurrentDispatcher;
            if (dispatcher != null) {
                dispatcher.BeginInvoke(closeWindow);
            } else {
                closeWindow();
            }

        }

        static void WindowLoaded(object sender, RoutedEventArgs e) {
            var window = (Window)sender;
            if (window.Owner == null || window.Owner.GetType() != typeof(SmartTagWindow)) {
                return;
            }
            shouldCloseSmartTagOnWindowDeactivate = false;
        }
    }
}
