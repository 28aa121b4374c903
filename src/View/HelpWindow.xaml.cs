using System.Windows;

namespace ProLEED.View
{
    /// <summary>
    /// Says what the program does and which version it is.
    /// </summary>
    public partial class HelpWindow : Window
    {
        public HelpWindow()
        {
            InitializeComponent();
            VersionText.Text = "Version " + typeof(HelpWindow).Assembly.GetName().Version;
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
