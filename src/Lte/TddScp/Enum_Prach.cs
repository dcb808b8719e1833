/*
 * Enums that IPrachPara uses for its TimeOffset and CyclicShiftSet members.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    public enum PreambleTimeOffset
    {
        Off,
        DelayFixed20Samples,
        DelayFixed40Samples
    }

    public enum CyclicShiftSet
    {
        Unrestricted,
        Restricted
    }
}
