using ProLEED.Model.Enums;

namespace ProLEED.ViewModel
{
    /// <summary>
    /// The choices of the picture export dialog, read by ExportActions once the dialog returns.
    /// </summary>
    class ExportPNGViewModel : ViewModelBase
    {
        public double ExportWidth { get; set; } = 1000;
        public PNGunits ExportPNGunits { get; set; } = PNGunits.pixel;
        public double ExportDPI { get; set; } = 300;
    }
}
