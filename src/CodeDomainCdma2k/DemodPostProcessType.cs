using Agilent.TMFramework.InstrumentIO;

using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// DemodPostProcessType
    /// </summary>
    public enum DemodPostProcessType
    {
        /// <summary>None</summary>
        NO_POSTPROCESS = 0,
        /// <summary>Composite analysis required</summary>
        COMPOSITE_ANALYSIS_REQUIRED = 1,
        /// <summary>Composite off</summary>
        CHANNEL_ANALYSIS_ONLY = 2,
        /// <summary>Composite off, symbol processed</summary>
        DEMOD_SYMBOL = 3,
        /// <summary>Slot offset update</summary>
        SLOT_OFFSET_UPDATE = 4,
        /// <summary>Channel analysis with slot offset update</summary>
        CHANNEL_WITH_SLOT_OFFSET_UPDATE = 5
    }
}
