using Agilent.TMFramework.InstrumentIO;

using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// DemodFlowModeType
    /// </summary>
    public enum DemodFlowModeType
    {
        /// <summary>Demod every slot </summary>
        SLOT_BY_SLOT = 0,
        /// <summary>Demod through the whole capture interval</summary>
        THROUGH_CAPTURE_INTERVAL = 1
    }
}
