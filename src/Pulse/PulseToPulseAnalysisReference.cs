using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Pulse
{
    /// <summary>
    /// This enumeration is for the frequency, phase and pulse to pulse analysis reference.
    /// </summary>
    public enum PulseToPulseAnalysisReference
    {
        /// <summary>
        /// Rise time reference level.
        /// </summary>
        [ScpiName("RISE")]
        [EnumGuiName("PulseToPulseAnalysisReferenceRise")]
        Rise,

        /// <summary>
        /// Center reference level.
        /// </summary>
        [ScpiName("CENTer")]
        [EnumGuiName("PulseToPulseAnalysisReferenceCenter")]
        Center,

        /// <summary>
        /// Fall time reference level.
        /// </summary>
        [ScpiName("FALL")]
        [EnumGuiName("PulseToPulseAnalysisReferenceFall")]
        Fall
    }
}
