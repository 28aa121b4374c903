using ProLEED.Model;

namespace ProLEED.ViewModel
{
    /// <summary>
    /// The choices of the SVG export dialog, handed to SVGRenderer once the dialog returns.
    /// </summary>
    class ExportSVGViewModel : ViewModelBase
    {
        public double ExportWidth { get; set; } = 1000;
        public SVGunits ExportSVGunits { get; set; } = SVGunits.px;
        public bool IsClipped { get; set; } = true;
        public bool GroupObjects { get; set; }
    }
}
