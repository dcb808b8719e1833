using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte
{
    /// <summary> 
    /// E.V.M window minimization i.e, whether EVM window position can be shifted from Cyclic Prefix to get minimum EVM if needed.
    /// </summary>
	public enum LteEvmMinimization
    {
        /// <summary>
        /// The EVM window stays fixed at its nominal position.
        /// </summary>
        [ScpiName("OFF")]
		[EnumGuiName("CommonOff")]
        Off = 1,
		/// <summary>
		/// Window shifted within the cyclic prefix as 3GPP allows.
		/// </summary>
		[ScpiName("GPP")]
		[EnumGuiName("ThreeGpp")]
        GPP = 2,
        /// <summary>
        /// Window position tracked to minimize EVM.
        /// </summary>
        [ScpiName("TRACking")]
		[EnumGuiName("Tracking")]
        Tracking = 3
    }
}
