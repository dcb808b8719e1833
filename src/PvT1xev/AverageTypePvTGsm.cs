/*
 * 1xEV PvT averaging types, including MaxMin. Unlike the PvT enum of the same name, values 2 to 5
 * are Scalar, Max, Min and MaxMin, and no GUI names are given.
 */
namespace BriroDor.Measurements.PvT1xev
{
    using Keysight.Ccl.Api.UI;

    public enum AverageTypePvTGsm
    {
        [ScpiNameAlias("VIDeo"), ScpiNameAlias("LPOWer"), ScpiName("LOG")]
        Log = 0,
        [ScpiNameAlias("LINear"), ScpiName("SCALar")]
        Scalar = 2,
        [ScpiName("MINimum")]
        Min = 4,
        [ScpiName("RMS"), ScpiNameAlias("POWer")]
        Rms = 1,
        [ScpiName("MAXimum")]
        Max = 3,
        [ScpiName("MXMinimum")]
        MaxMin = 5
    }
}
