using System.Windows;

namespace ProLEED
{
    /// <summary>
    /// The application: it opens MainWindow, which opens the start window beside itself.
    /// </summary>
    public partial class App : Application
    {
    }
}
