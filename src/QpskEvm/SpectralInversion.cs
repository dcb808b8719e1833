/*
 * Spectral inversion setting with a SCPI mnemonic and a GUI name key. Normal is the zero value and
 * Invert is 1.
 */
namespace BriroDor.Measurements.QpskEvm
{
    using BriroDor.Types;
    using Keysight.Ccl.Api.UI;

    public enum SpectralInversion
    {
        [ScpiName("INVert"), EnumGuiName("Invert", (string) null, (string) null, (string) null)]
        Invert = 1,
        [ScpiName("NORMal"), EnumGuiName("Normal", (string) null, (string) null, (string) null)]
        Normal = 0
    }
}
