using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte
{
    /// <summary> Specifies the pre-coding method of the PDSCH Physical Downlink Shared Channel </summary>
    public enum LteMimoShareChanPrecode
    {
        /// <summary> Off </summary>
        [ScpiName("OFF")]
        Off = 1,
        
        /// <summary> Tx Diversity </summary>
        [ScpiName("TXDiversity")]
        TxDiversity = 2,
        
        /// <summary> Joint Equaliation </summary>
        [ScpiName("JEQualization")]
        [EnumGuiName("JointEqualizer")] 
        JointEqualization = 3,
        
        /// <summary> Spatial Multiplexing </summary>
        [ScpiName("SMULtiplex")]
        SpatialMultiplexing = 4
    }
}
