/*
 * Builds the intro window, attaches a WindowResizer and sets an IntroViewModel, given this window,
 * as its data context.
 */
using System.Windows;
using System.Windows.Controls;
using ProLEED.ViewModel;
using ProLEED.View.Resizer;

namespace ProLEED.View
{
    public partial class IntroWindow : Window
    {
        public IntroWindow()
        {
            InitializeComponent();
            new WindowResizer(this);
            DataContext = new IntroViewModel(this);
        }
    }
}
