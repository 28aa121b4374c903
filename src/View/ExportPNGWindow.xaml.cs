using System.Windows;

namespace ProLEED.View
{
    /// <summary>
    /// Asks for the width, unit and resolution of a picture export. OK closes with DialogResult
    /// true, Cancel with false.
    /// </summary>
    public partial class ExportPNGWindow : Window
    {
        public ExportPNGWindow()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
