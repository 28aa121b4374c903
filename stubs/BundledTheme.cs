// Stand-in for MaterialDesignThemes.Wpf.BundledTheme and BaseTheme (package not served here):
// a resource dictionary whose brushes follow the chosen base theme, with a blue primary colour.
using System.Windows;
using System.Windows.Media;
using MaterialDesignColors;

namespace MaterialDesignThemes.Wpf
{
    public enum BaseTheme
    {
        Light,
        Dark
    }

    /// <summary>
    /// Holds the brushes the views take as dynamic resources: "BackgroundBrush", "ForegroundBrush",
    /// "PanelBrush" and "PrimaryBrush". Setting BaseTheme replaces them.
    /// </summary>
    public class BundledTheme : ResourceDictionary
    {
        private BaseTheme baseTheme = BaseTheme.Light;

        public BundledTheme()
        {
            Apply();
        }

        public BaseTheme BaseTheme
        {
            get { return baseTheme; }
            set { baseTheme = value; Apply(); }
        }

        public PrimaryColor PrimaryColor { get; set; } = PrimaryColor.Blue;

        private void Apply()
        {
            bool dark = baseTheme == BaseTheme.Dark;
            this["BackgroundBrush"] = new SolidColorBrush(dark ? Color.FromRgb(0x30, 0x30, 0x30) : Colors.White);
            this["PanelBrush"] = new SolidColorBrush(dark ? Color.FromRgb(0x42, 0x42, 0x42) : Color.FromRgb(0xEE, 0xEE, 0xEE));
            this["ForegroundBrush"] = new SolidColorBrush(dark ? Color.FromRgb(0xEE, 0xEE, 0xEE) : Color.FromRgb(0x21, 0x21, 0x21));
            this["PrimaryBrush"] = new SolidColorBrush(Color.FromRgb(0x1E, 0x88, 0xE5));
        }
    }
}
