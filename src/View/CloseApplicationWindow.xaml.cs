using System.Windows;

namespace ProLEED.View
{
    /// <summary>
    /// Asks whether to close the program: DialogResult true means close.
    /// </summary>
    public partial class CloseApplicationWindow : Window
    {
        public CloseApplicationWindow()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
