/*
 * Builds the main window, attaches a WindowResizer to it and opens a separate IntroWindow
 * alongside it.
 */
using System.Windows;
using System.Windows.Controls;

namespace ProLEED
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            new View.Resizer.WindowResizer(this);
            View.IntroWindow introWindow = new View.IntroWindow();
            introWindow.Show();
        }

        private void ColorTab_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is bool value)
            {
                // When the color tab is hidden, the control returns to its first tab, unless index
                // 5 is selected.
                if (value == false && ColorTabControl.SelectedIndex != 5)
                {
                    ColorTabControl.SelectedIndex = 0;
                }
            }
        }
    }
}
