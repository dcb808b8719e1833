using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Spectrum type
    /// </summary>
    public enum SpectrumType
    {
        /// <summary>Inverted</summary>
        [ScpiName("INVert")]
        INVERT = 0,
        /// <summary>Normal</summary>
        [ScpiName("NORMal")]
        NORMAL = 1
    }
}
