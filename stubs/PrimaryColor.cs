// Stand-in for MaterialDesignColors.PrimaryColor (package not served here): the palette's primary
// hues, each with the colour it stands for.
using System.Windows.Media;

namespace MaterialDesignColors
{
    public enum PrimaryColor
    {
        Red,
        Pink,
        Purple,
        Indigo,
        Blue,
        Teal,
        Green,
        Orange,
        Brown,
        Grey
    }

    public static class PrimaryColorExtensions
    {
        public static Color ToColor(this PrimaryColor color)
        {
            switch (color)
            {
                case PrimaryColor.Red: return Color.FromRgb(0xE5, 0x39, 0x35);
                case PrimaryColor.Pink: return Color.FromRgb(0xD8, 0x1B, 0x60);
                case PrimaryColor.Purple: return Color.FromRgb(0x8E, 0x24, 0xAA);
                case PrimaryColor.Indigo: return Color.FromRgb(0x39, 0x49, 0xAB);
                case PrimaryColor.Teal: return Color.FromRgb(0x00, 0x89, 0x7B);
                case PrimaryColor.Green: return Color.FromRgb(0x43, 0xA0, 0x47);
                case PrimaryColor.Orange: return Color.FromRgb(0xFB, 0x8C, 0x00);
                case PrimaryColor.Brown: return Color.FromRgb(0x6D, 0x4C, 0x41);
                case PrimaryColor.Grey: return Color.FromRgb(0x75, 0x75, 0x75);
                default: return Color.FromRgb(0x1E, 0x88, 0xE5);
            }
        }
    }
}
