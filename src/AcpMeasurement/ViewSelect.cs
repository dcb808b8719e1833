using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.AcpMeasurement
{
    /// <summary>
    /// View trace types
    /// </summary>
    public enum ViewSelect
    {
        /// <summary>
        /// View RF Envelope
        /// </summary>
        [ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
        RfEnvelope = 1,

        /// <summary>
        /// View RF Spectrum
        /// </summary>
        [ScpiName("RFSPectrum")]
        [GuiName("RF Spectrum")]
        RfSpectrum
    }
}
