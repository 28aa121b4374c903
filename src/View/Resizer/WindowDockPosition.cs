/*
 * Declares a dock state enum and Win32 interop types for window sizing.
 */
using System.Windows;

namespace ProLEED.View.Resizer
{
    public enum WindowDockPosition
    {
        Undocked,
        Left,
        Right
    }

    /// <summary>
    /// The field order mirrors the Win32 MINMAXINFO layout and must not be reordered.
    /// </summary>
    public struct MINMAXINFO
    {
        public POINT ptReserved;
        public POINT ptMaxSize;
        public POINT ptMaxPosition;
        public POINT ptMinTrackSize;
        public POINT ptMaxTrackSize;
    };
    /// <summary>
    /// These values match the MonitorFromWindow flags that choose null, the primary monitor or the
    /// nearest monitor.
    /// </summary>
    enum MonitorOptions : uint
    {
        MONITOR_DEFAULTTONULL = 0x00000000,
        MONITOR_DEFAULTTOPRIMARY = 0x00000001,
        MONITOR_DEFAULTTONEAREST = 0x00000002
    }
}
