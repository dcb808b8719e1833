using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte
{
    /// <summary> Downlink sync signal detection mode </summary>    
    public enum LteDLAutoDetectMode
    {
        /// <summary> Detection based on power </summary>
        [ScpiName("POWer")]
        [EnumGuiName("PowerBased")]
        PowerBased = 2,
        /// <summary> detection made on decoded data </summary>        
        [ScpiName("DECoded")]
        [EnumGuiName("DecodedPdcch")]
        DecodeBased = 3
    }
}
