/*
 * GSM PvT averaging types. Only Log and Rms carry alias mnemonics and EnumGuiName keys for the
 * remote and local GSM power usages.
 */
namespace BriroDor.Measurements.PvT
{
    using BriroDor.Types;
    using Keysight.Ccl.Api.UI;

    public enum AverageTypePvTGsm
    {
        /// <summary>
        /// Log accepts two aliases, VIDeo and LPOWer, in addition to LOG.
        /// </summary>
        [ScpiNameAlias("VIDeo"), ScpiNameAlias("LPOWer"), EnumGuiName(UIUsage.GsmPowerRemote, "LogPwrVideo", UIUsage.GsmPowerLocal, "LogPowerAverageVideo", 0, null, 0, null, 0, null, 0, null, 0, null), ScpiName("LOG")]
        Log = 0,
        [ScpiNameAlias("POWer"), ScpiName("RMS"), EnumGuiName(UIUsage.GsmPowerRemote, "PowerRMS", UIUsage.GsmPowerLocal, "PowerAverageRMS", 0, null, 0, null, 0, null, 0, null, 0, null)]
        Rms = 1,
        [ScpiName("MAXimum")]
        Max = 2,
        [ScpiName("MINimum")]
        Min = 3,
        [ScpiName("MXMinimum")]
        MaxMin = 4,
        /// <summary>
        /// VideoAveraging has no attributes, so it has neither a SCPI name nor a GUI name.
        /// </summary>
        VideoAveraging = 5
    }
}
