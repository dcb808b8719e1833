/*
 * PvT averaging types, each with a SCPI name and one alias mnemonic.
 */
namespace BriroDor.Measurements.PvT
{
    using Keysight.Ccl.Api.UI;

    public enum AverageTypePvT
    {
        [ScpiNameAlias("LPOWer"), ScpiName("LOG")]
        Log = 0,
        [ScpiNameAlias("POWer"), ScpiName("RMS")]
        Rms = 1
    }
}
