using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Marker trace type for AM, FM, or PM Scalar table
    /// </summary>
    public enum MarkerTrace
    {
        /// <summary>
        /// RF Spectrum
        /// </summary>
        [ScpiName("RFSPectrum")]
        [GuiName("RF Spectrum")]
        RfSpectrum,

        /// <summary>
        /// Demod
        /// </summary>
        [ScpiName("DEMod")]
        [GuiName("Demod")]
        Demod,

        /// <summary>
        /// Demod Max
        /// </summary>
        [ScpiName("DMAXimum")]
        [GuiName("Demod Max")]
        DemodMax,

        /// <summary>
        /// Demod Min
        /// </summary>
        [ScpiName("DMINimum")]
        [GuiName("Demod Min")]
        DemodMin,

        /// <summary>
        /// Demod Average
        /// </summary>
        [ScpiName("DAVerage")]
        [GuiName("Demod Average")]
        DemodAvg,

        /// <summary>
        /// AF Spectrum
        /// </summary>
        [ScpiName("AFSPectrum")]
        [GuiName("AF Spectrum")]
        AfSpectrum,

        /// <summary>
        /// RF Envelope
        /// </summary>
        [ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
        RfEnvelope,

        /// <summary>
        /// Demod Raw
        /// </summary>
        [ScpiName("DRAW")]
        [GuiName("Demod Raw")]
        DemodRaw,

        /// <summary>
        /// Demod Reference
        /// </summary>
        [ScpiName("DREF")]
        [GuiName("Demod Ref")]
        DemodRef,
    }
}
