/*
 * 1xEV PvT averaging types. Log, Scalar and Rms accept alias mnemonics, while Max (3) and Min (4)
 * have only a SCPI name.
 */
namespace BriroDor.Measurements.PvT1xev
{
    using Keysight.Ccl.Api.UI;

    public enum AverageTypePvT
    {
        [ScpiNameAlias("VIDeo"), ScpiNameAlias("LPOWer"), ScpiName("LOG")]
        Log = 0,
        [ScpiNameAlias("LINear"), ScpiName("SCALar")]
        Scalar = 2,
        [ScpiNameAlias("POWer"), ScpiName("RMS")]
        Rms = 1,
        [ScpiName("MAXimum")]
        Max = 3,
        [ScpiName("MINimum")]
        Min = 4
    }
}
