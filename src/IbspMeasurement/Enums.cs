/*
 * Enumerations for the Ibsp views, detector types and marker traces, with every member tagged with
 * a ScpiName string.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.IbspMeasurement
{
    public enum ViewSelect
    {
        [ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
        RfEnvelope = 1,

        [ScpiName("RFSPectrum")]
        [GuiName("RF Spectrum")]
        RfSpectrum = 2
    }

    /// <summary>
    /// Average is 0 and so is the default.
    /// </summary>
    public enum DetectType
    {
        [ScpiName("AVERage")]
        [GuiName("Average")]
        Average = 0,

        [ScpiName("MAXHold")]
        [GuiName("Max Hold")]
        Maxhold = 1,
    }

    /// <summary>
    /// Values run 1 to 3, so 0 names no member; MarkerTrace below starts at 0 instead.
    /// </summary>
    public enum MarkerTraceEnum
    {
        [ScpiName("Temp1")]
        Trace1 = 1, 

		[ScpiName("Temp2")]
		Trace2 = 2, 

		[ScpiName("Temp3")]
		Trace3 = 3,
    }

    public enum MarkerTrace
    {
        [ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
        RfEnvelope = 0,

        [ScpiName("RFSPectrum")]
        [GuiName("RF Spectrum")]
        RfSpectrum = 1,
    }
}
