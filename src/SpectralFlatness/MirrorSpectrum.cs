using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.SpectralFlatness
{
    // values must match SEM SCPI command INIT:RESTArt state values
    public enum MirrorSpectrum
    {
        [EnumGuiName(UIUsage.All, "Invert")]
        INVert = 0,

        [EnumGuiName(UIUsage.All, "Normal")]
        NORMal = 1
    }
}
