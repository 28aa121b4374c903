using ProLEED.Model;
using ProLEED.ViewModel.Commands;
using System.Windows;

namespace ProLEED.ViewModel
{
    /// <summary>
    /// The start window's view model: the chosen substrate switches the main window to its view
    /// model, then the start window closes.
    /// </summary>
    class IntroViewModel : ViewModelBase
    {
        private readonly Window window;

        public CommandBase SelectSubstrateCommand { get; }

        public IntroViewModel(Window window)
        {
            this.window = window;
            SelectSubstrateCommand = new CommandBase(SelectSubstrateAction);
        }

        private void SelectSubstrateAction(object obj)
        {
            var substrateTypeViewModel = (SubstrateTypeViewModel)Application.Current.MainWindow.FindResource("substrateTypeViewModel");
            substrateTypeViewModel.Substrate = (Substrate)obj;
            window.Close();
        }
    }
}
