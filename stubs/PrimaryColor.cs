// Stand-in for MaterialDesignColors.PrimaryColor (package not served here): the one primary hue
// the program uses.
namespace MaterialDesignColors
{
    public enum PrimaryColor
    {
        Blue
    }
}
