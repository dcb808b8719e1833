/*
 * Regions A to E. NumOfRegions is 5, the number of letter members.
 */
namespace BriroDor.Measurements.PvT1xev
{
    public enum PvTRegion
    {
        A = 0,
        B = 1,
        C = 2,
        D = 3,
        E = 4,
        NumOfRegions = 5
    }
}
