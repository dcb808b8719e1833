/*
 * Enums for the TransmitAnalysisMeasurement settings and results: burst sync, held result, limit
 * test outcome, marker function, marker trace, RBW filter shape, view and X reference position.
 * Most of the enums carry a ScpiName keyword and a GuiName label. LimitTestResult and XRefPosition
 * carry neither, and MarkerFunctionType has only ScpiName.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    public enum BurstSyncType
    {
        [ScpiName("PREamble")]
        [GuiName("Preamble")]
        Preamble = 0,
        [ScpiName("RAMPtd")]
        [GuiName("RF Amptd")]
        RFAmptd = 1,
        [ScpiName("NONE")]
        [GuiName("None")]
        None = 2
    }

    public enum HoldResultType
    {
        [ScpiName("OFF")]
        [GuiName("Off")]
        OFF = 0,
        /// <summary>
        /// The GuiName labels use the increment sign (∆f1 Avg, ∆f2 Avg), while the SCPI keywords
        /// stay plain as DF1 and DF2.
        /// </summary>
        [ScpiName("DF1")]
        [GuiName("∆f1 Avg")]
        DF1 = 1,
        [ScpiName("DF2")]
        [GuiName("∆f2 Avg")]
        DF2 = 2
    }

    /// <summary>
    /// Fail is 0, so an unset LimitTestResult reads as Fail, not NoTest.
    /// </summary>
    public enum LimitTestResult
    {
        Fail = 0,
        Pass = 1,
        NoTest = 2
    }

    /// <summary>
    /// Numbering starts at 1 with Off last at 4, so the default 0 is not Off and has no name.
    /// </summary>
    public enum MarkerFunctionType
    {
        [ScpiName("NOISe")]
        Noise = 1,
        [ScpiName("BPOWer")]
        BandPower = 2,
        [ScpiName("BDENsity")]
        BandDensity = 3,
        [ScpiName("OFF")]
        Off = 4
    }

    /// <summary>
    /// MarkerTrace.RfEnvelope is 0 while ViewSelect.RfEnvelope is 2, with the same RFENvelope
    /// keyword. DemodWaveform (1 against 3) and RfSpectrum (2 against 4) shift the same way, so
    /// convert between the two by name or keyword, not by number.
    /// </summary>
    public enum MarkerTrace
    {
        [ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
        RfEnvelope = 0,
        [ScpiName("DWAVeform")]
        [GuiName("Demod")]
        DemodWaveform = 1,
        [ScpiName("RFSPectrum")]
        [GuiName("RF Spectrum")]
        RfSpectrum = 2
    }

    public enum RbwFilterType
    {
        [ScpiName("GAUSsian")]
        [GuiName("Gaussian")]
        GAUSsian = 0,
        [ScpiName("FLATtop")]
        [GuiName("Flattop")]
        FLATtop = 1
    }

    public enum ViewSelect
    {
        /// <summary>
        /// Quad at 1 and NRESULTS at 5 have no counterpart in MarkerTrace.
        /// </summary>
        [ScpiName("QUAD")]
        [GuiName("Quad")]
        Quad = 1,
        [ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
        RfEnvelope = 2,
        [ScpiName("DWAVeform")]
        [GuiName("Demod Waveform")]
        DemodWaveform = 3,
        [ScpiName("RFSPectrum")]
        [GuiName("RF Spectrum")]
        RfSpectrum = 4,
        [ScpiName("NRESults")]
        [GuiName("Numeric Results")]
        NRESULTS = 5
    }

    public enum XRefPosition
    {
        Left = 0,
        Center = 1,
        Right = 2
    }
}
