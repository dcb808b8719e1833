/*
 * Per-region view choices numbered from RegionA (1) to RegionF (6), with no attributes.
 */
namespace BriroDor.Measurements.PvT1xev
{
    public enum RegionViewSelect
    {
        RegionA = 1,
        RegionB = 2,
        RegionC = 3,
        RegionD = 4,
        RegionE = 5,
        RegionF = 6
    }
}
