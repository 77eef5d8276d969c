/*
 * Mirrors the Win32 WINDOWPLACEMENT fields in their native order so the structure can be passed to
 * the placement calls.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace IxsaRen.ReportIntegration.DexAssembly.Utility
{
    /// <summary>
    /// The Win32 WINDOWPLACEMENT structure, as read and written by NativeMethods.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct WindowPlacement
    {
        public const int SW_SHOWNORMAL = 1;
        public const int SW_SHOWMINIMIZED = 2;
        public const int SW_SHOWMAXIMIZED = 3;
        public const int WPF_RESTORETOMAXIMIZED = 2;

        /// <summary>
        /// Win32 requires this to hold the structure's size in bytes before the structure is passed
        /// to GetWindowPlacement or SetWindowPlacement.
        /// </summary>
        public int Length;
        public int Flags;
        public int ShowCommand;
        public Point MinPosition;
        public Point MaxPosition;
        public Rect NormalPosition;
    }
}
