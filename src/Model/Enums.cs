/*
 * Holds the enumerations shared across the model. Each one's default value is its first member,
 * with value 0.
 */
namespace ProLEED.Model
{
    public enum Substrate
    {
        Square,
        Hexagonal,
        Oblique
    }

    public enum Domain
    {
        /// <summary>
        /// Six domain labels, with A numbered 0 through F numbered 5.
        /// </summary>
        A,
        B,
        C,
        D,
        E,
        F
    }

    public enum ArrowEnum
    {
        a1,
        a2,
        s1,
        s2
    }

    enum SelectMenu
    {
        Select,
        Move,
        Zoom,
        Pan,
        ShiftImage
    }

    public enum SVGunits
    {
        px, mm
    }

    namespace Enums
    {
        /// <summary>
        /// Nested in ProLEED.Model.Enums, so code using only ProLEED.Model must qualify this type.
        /// </summary>
        public enum PNGunits
        {
            pixel, mm, cm, inch
        }
    }

    enum SpotSizes
    {
        AllFixed,
        DomainFixed,
        AllMirroredFixed,
        Individual,
        None
    }

    enum SpotSizesSubstrate
    {
        AllFixed,
        MirroredFixed,
        Individual
    }
}
