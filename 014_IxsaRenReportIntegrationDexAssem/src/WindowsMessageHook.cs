using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace IxsaRen.ReportIntegration.DexAssembly
{
    /// <summary>
    /// Keyboard hook on the host's UI thread: the host's message loop, not WPF's, runs the add-in's
    /// windows, so F1 is caught here. The active add-in window gets the key if it implements
    /// ILowLevelKeyDown; otherwise a window marked [ShowHelp] opens the help topic of its title.
    /// </summary>
    internal sealed class WindowsMessageHook : IDisposable
    {
        private readonly NativeMethods.HookProc hookProc;
        private IntPtr hookHandle;

        public WindowsMessageHook()
        {
            // The delegate is kept in a field so the collector does not free it while hooked.
            hookProc = KeyboardProc;
            hookHandle = NativeMethods.SetWindowsHookEx(NativeMethods.WH_KEYBOARD, hookProc, IntPtr.Zero, NativeMethods.GetCurrentThreadId());
        }

        public void Dispose()
        {
            if (hookHandle != IntPtr.Zero)
            {
                NativeMethods.UnhookWindowsHookEx(hookHandle);
                hookHandle = IntPtr.Zero;
            }
        }

        private IntPtr KeyboardProc(int code, IntPtr wParam, IntPtr lParam)
        {
            // Bit 31 of lParam is the transition state: 0 on key down.
            if (code >= 0 && (lParam.ToInt64() & 0x80000000) == 0 && wParam.ToInt32() == NativeMethods.VK_F1)
            {
                var window = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
                if (window is ILowLevelKeyDown lowLevelKeyDown && PresentationSource.FromVisual(window) is PresentationSource source)
                {
                    lowLevelKeyDown.OnLowLevelKeyDown(new KeyEventArgs(Keyboard.PrimaryDevice, source, Environment.TickCount, Key.F1));
                    return (IntPtr)1;
                }
                if (window != null && Attribute.IsDefined(window.GetType(), typeof(ShowHelpAttribute)))
                {
                    Dex.ShowHelp(window.Title);
                    return (IntPtr)1;
                }
            }
            return NativeMethods.CallNextHookEx(hookHandle, code, wParam, lParam);
        }
    }
}
