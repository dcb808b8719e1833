using Agilent.TMFramework.InstrumentIO;

using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// CaptureIntervalType
    /// </summary>
    public enum CaptureIntervalType
    {
        /// <summary> SLOT_1  </summary>
        SLOT_1 = 0,
        /// <summary> SLOT_3   </summary>
        SLOT_3 = 1,
        /// <summary> FRAME_1  </summary>
        FRAME_1 = 2,
        /// <summary> FRAME_2  </summary>
        FRAME_2  = 3,
        /// <summary> FRAME_3  </summary>
        FRAME_3 = 4,
        /// <summary> FRAME_4  </summary>
        FRAME_4 = 5,
        /// <summary> FRAME_8  </summary>
        FRAME_8 = 6,
        /// <summary> FRAME_16  </summary>
        FRAME_16 = 7
    }
}
