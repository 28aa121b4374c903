using MaterialDesignThemes.Wpf;
using ProLEED.Properties;
using System.Linq;
using System.Windows;

namespace ProLEED.ViewModel
{
    /// <summary>
    /// Switches the application's theme between dark and light, and saves the choice so that the
    /// next start applies it.
    /// </summary>
    class ColorThemeViewModel : ViewModelBase
    {
        private bool darkThemeMode;

        public bool DarkThemeMode
        {
            get { return darkThemeMode; }
            set
            {
                darkThemeMode = value;
                BundledTheme bundledTheme = Application.Current.Resources.MergedDictionaries.OfType<BundledTheme>().FirstOrDefault();
                if (bundledTheme != null)
                {
                    bundledTheme.BaseTheme = value ? BaseTheme.Dark : BaseTheme.Light;
                }
                Settings.Default.BaseThemeSettings = value ? BaseTheme.Dark : BaseTheme.Light;
                Settings.Default.Save();
                OnPropertyChanged();
            }
        }
    }
}
