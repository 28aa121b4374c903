/*
 * Keeps the selected substrate type and, on each accepted change, points the main window's
 * DataContext at the matching shared view model from the window's resources. Any pending
 * ExportData is handed to that view model's WindowLoadedAction and then cleared.
 */
using ProLEED.Model;
using ProLEED.View;
using System.Windows;

namespace ProLEED.ViewModel
{
    class SubstrateTypeViewModel : ViewModelBase
    {
        private Substrate substrate;
        public ExportDataSquare ExportData { get; set; }
        public Substrate Substrate
        {
            get { return substrate; }
            set
            {
                // Negative values are ignored with no notification; setting the same value again
                // still swaps the DataContext and reruns WindowLoadedAction.
                if (value >= 0)
                {
                    substrate = value;
                    SetWindowDataContext(substrate);
                    OnPropertyChanged(nameof(Substrate));
                }
            }
        }
        private void SetWindowDataContext(Substrate substrate)
        {
            // The window is found by the element name "window"; if the name is missing, the
            // DataContext assignment below throws.
            var window = (Window)Application.Current.MainWindow.FindName("window");
            switch (substrate)
            {
                case Substrate.Square:
                    // FindResource returns the same resource instance each time, so switching back
                    // to a substrate restores its earlier state.
                    var squareViewModel = (SquareViewModel)Application.Current.MainWindow.FindResource("squareViewModel");
                    window.DataContext = squareViewModel;
                    squareViewModel.WindowLoadedAction(ExportData);
                    // Cleared once used, so a later substrate change does not load the same export
                    // data again.
                    ExportData = null;
                    break;
                case Substrate.Hexagonal:
                    var hexagonalViewModel = (HexagonalViewModel)Application.Current.MainWindow.FindResource("hexagonalViewModel");
                    window.DataContext = hexagonalViewModel;
                    hexagonalViewModel.WindowLoadedAction(ExportData);
                    ExportData = null;
                    break;
                case Substrate.Oblique:
                    var obliqueViewModel = (ObliqueViewModel)Application.Current.MainWindow.FindResource("obliqueViewModel");
                    window.DataContext = obliqueViewModel;
                    obliqueViewModel.WindowLoadedAction(ExportData);
                    ExportData = null;
                    break;
                default:
                    break;
            }
        }
    }

}
