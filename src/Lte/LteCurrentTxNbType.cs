using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte
{
    /// <summary>
    /// NB-IoT current Tx subcarrier Type
    /// </summary>
    public enum LteCurrentTxNbType
    {
        /// <summary>
        /// Type "Even" Tx
        /// </summary>
        [ScpiName("EVEN")]
        [GuiName("Even")]
        Even=0,

        /// <summary>
        /// Type "Odd" Tx
        /// </summary>
        [ScpiName("ODD")]
        [GuiName("Odd")]
        Odd=1
    }
}
