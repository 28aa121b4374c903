/*
 * Lets a window without system chrome be maximized into the work area of its monitor instead of
 * over the taskbar. The constructor only subscribes to SourceInitialized; once the native handle
 * exists, WindowProc is hooked into its message loop. On each WM_GETMINMAXINFO the window asks for
 * the monitor nearest to it, reads that monitor's bounds and work area, and writes the maximized
 * position and size back into the structure the system passed. Every message is left unhandled, so
 * default processing still runs with the edited values.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ProLEED.View.Resizer
{
    /// <summary>
    /// Keeps a window without system chrome inside the work area of its monitor when it is
    /// maximized, so that it does not cover the taskbar.
    /// </summary>
    public class WindowResizer
    {
        /// <summary>
        /// Sent by the system before a window is sized or moved, asking for its maximized position
        /// and size and its tracking limits.
        /// </summary>
        private const int WM_GETMINMAXINFO = 0x0024;

        private readonly Window window;

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromWindow(IntPtr hwnd, MonitorOptions flags);

        [DllImport("user32.dll")]
        private static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi);

        public WindowResizer(Window window)
        {
            this.window = window;
            // The handle does not exist until SourceInitialized is raised, so the hook cannot be
            // added from the constructor.
            this.window.SourceInitialized += Window_SourceInitialized;
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            IntPtr handle = new WindowInteropHelper(window).Handle;
            // FromHwnd returns null when the handle has no HwndSource, and the conditional call
            // then adds no hook.
            HwndSource.FromHwnd(handle)?.AddHook(WindowProc);
        }

        private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_GETMINMAXINFO)
            {
                // The nearest monitor is taken, so a window lying across two screens or partly off
                // screen still gets one.
                IntPtr monitor = MonitorFromWindow(hwnd, MonitorOptions.MONITOR_DEFAULTTONEAREST);
                // cbSize has to be filled in before GetMonitorInfo is called.
                var monitorInfo = new MONITORINFO { cbSize = Marshal.SizeOf(typeof(MONITORINFO)) };
                if (monitor != IntPtr.Zero && GetMonitorInfo(monitor, ref monitorInfo))
                {
                    // lParam points to the structure the system reads back, so it is copied out,
                    // changed and written back to the same address.
                    var info = Marshal.PtrToStructure<MINMAXINFO>(lParam);
                    RECT work = monitorInfo.rcWork, area = monitorInfo.rcMonitor;
                    // The maximized position is relative to the monitor's own corner. Example: a
                    // 40 pixel taskbar on the left of a monitor at x 1920 gives work.Left 1960 and
                    // area.Left 1920, so X becomes 40.
                    info.ptMaxPosition.X = work.Left - area.Left;
                    info.ptMaxPosition.Y = work.Top - area.Top;
                    // Example: a 1920 by 1080 monitor with a 40 pixel taskbar at the bottom gives
                    // a maximized size of 1920 by 1040.
                    info.ptMaxSize.X = work.Right - work.Left;
                    info.ptMaxSize.Y = work.Bottom - work.Top;
                    Marshal.StructureToPtr(info, lParam, true);
                }
            }
            // handled stays false, so WPF and the default window procedure still process the
            // message.
            return IntPtr.Zero;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            /// <summary>
            /// Edges in virtual-screen pixels; Right and Bottom lie just past the last pixel, so
            /// Right minus Left is the width.
            /// </summary>
            public int Left, Top, Right, Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MONITORINFO
        {
            /// <summary>
            /// Byte size of the whole structure, set before GetMonitorInfo is called.
            /// </summary>
            public int cbSize;
            /// <summary>
            /// Full bounds of the monitor.
            /// </summary>
            public RECT rcMonitor;
            /// <summary>
            /// The monitor minus taskbar and docked bars.
            /// </summary>
            public RECT rcWork;
            public int dwFlags;
        }
    }

    /// <summary>
    /// A Win32 point, as held by MINMAXINFO.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        /// <summary>
        /// Sequential layout of two ints, matching the Win32 POINT the system writes.
        /// </summary>
        public int X;
        public int Y;
    }
}
