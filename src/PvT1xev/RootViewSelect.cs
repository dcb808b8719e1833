/*
 * Top-level view choices numbered 1 to 3, with no SCPI names.
 */
namespace BriroDor.Measurements.PvT1xev
{
    public enum RootViewSelect
    {
        Burst = 1,
        RiseAndFall = 2,
        Region = 3
    }
}
