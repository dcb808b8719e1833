using BriroDor.Application;
using BriroDor.Common;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.TxPower
{
    #region Various Enums
    //Do not change the order of the enum items. Add new items at the end of the enum.
    public enum AverageTypeTxp
    {
        /// <summary>
        /// Gives separate display keys for SCPI and menu use; Maximum and Minimum have none.
        /// </summary>
        [ScpiNameAttribute("LOG")]
        [ScpiNameAlias("LPOWer")]
        [EnumGuiNameAttribute(UIUsage.Scpi, "LogPwrVideo", UIUsage.Menu, "LogPowerAverageVideo")]
        Log = 0,
        /// <summary>
        /// Rms takes 1 implicitly from its position, which is why the order comment above forbids
        /// reordering.
        /// </summary>
        [ScpiNameAttribute("RMS")]
        [ScpiNameAlias("POWer")]
        [EnumGuiNameAttribute(UIUsage.Scpi, "PowerRMS", UIUsage.Menu, "PowerAverageRMS")]
        Rms,
        [ScpiNameAttribute("MAXimum")]
        Maximum,
        [ScpiNameAttribute("MINimum")]
        Minimum
    }
    //Do not change the order of the enum items. Add new items at the end of the enum.
    internal enum IFGain
    {
        /// <summary>
        /// Implicit values 0 and 1; the order comment above keeps them stable.
        /// </summary>
        LowGain,
        HighGain
    }
    //Do not change the order of the enum items. Add new items at the end of the enum.
    internal enum IFFilterShape
    {
        Gaussian,
        FlatTop,
    }
    #endregion
}
