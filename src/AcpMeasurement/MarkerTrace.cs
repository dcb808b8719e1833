using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.AcpMeasurement
{
    /// <summary>
    /// Available marker traces
    /// </summary>
    public enum MarkerTrace
    {
        /// <summary>
        /// RF Envelope
        /// </summary>
        [ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
        RfEnvelope,

        /// <summary>
        /// RF Spectrum
        /// </summary>
        [ScpiName("RFSPectrum")]
        [GuiName("RF Spectrum")]
        RfSpectrum
    }
}
