/*
 * Enumerations for the Ibem views and marker traces, with ScpiName and GuiName strings on most
 * members.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.Types;
using BriroDor.Dsp;

namespace BriroDor.Measurements.IbemMeasurement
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

        /// <summary>
        /// Only member with no attributes, so it has no SCPI token or GUI text.
        /// </summary>
        SpectrogramDisplay = 2,
    }
}
