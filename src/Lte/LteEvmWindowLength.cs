using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte
{
    /// <summary> Enumeration of EVM window length mode 
    /// </summary>
    public enum LteEvmWindowLength
    {
        /// <summary> Gpp </summary>        
        [ScpiName("GPP")]
        [EnumGuiName("ThreeGpp")]
        Gpp = 1,

        /// <summary> Custom </summary>
        [ScpiName("CUSTom")]
        [EnumGuiName("Custom")]
        Custom = 2
    }
}
