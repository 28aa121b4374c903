using System.Windows;

namespace ProLEED.View
{
    /// <summary>
    /// Asks for the width, unit, clipping and grouping of an SVG export. OK closes with DialogResult
    /// true, Cancel with false.
    /// </summary>
    public partial class ExportSVGWindow : Window
    {
        public ExportSVGWindow()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
