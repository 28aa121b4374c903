using System.Windows;

namespace ProLEED.View
{
    /// <summary>
    /// Says how to name the program in a publication.
    /// </summary>
    public partial class HowToCiteWindow : Window
    {
        public HowToCiteWindow()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
