/*
 * Names the two Log Plot measurement types and the SCPI token each maps to.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>Measurement type.</summary>
	public enum MeasType
    {
        [ScpiName("DANL")]
        DANL = 1,

        [ScpiName("PN")]
        PhaseNoise = 2
    }
}
