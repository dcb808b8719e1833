using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Lte
{
    /// <summary> 
    /// This is the analysis length, the second parameter of ":ANALyze[:BOUNds]" SCPI 
    /// </summary>  
	public enum LteAnalysisBound
    {
        /// <summary>
        /// Values start at 1, so a default of zero matches no bound.
        /// </summary>
        [ScpiName("FRAMe")] Frame = 1,
        [ScpiName("HALF")] HalfFrame = 2,
        [ScpiName("SUB")] SubFrame = 3,
        [ScpiName("SLOT")] Slot = 4
    }
}
