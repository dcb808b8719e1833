using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Indicates the preferred mode for detecting guard period.  
    /// </summary>
    public enum EmtcGuardPeriodAutoDetectMode { 
        /// <summary>Guard period is detected based on signal energy</summary>
        [EnumGuiName("PowerBased"), ScpiName("POWer")] PowerBased = 1,

        /// <summary>Guard period is detected based on pattern detection</summary>
        [EnumGuiName("PatternBased"), ScpiName("PATTern")] PatternBased = 2
    }

}
