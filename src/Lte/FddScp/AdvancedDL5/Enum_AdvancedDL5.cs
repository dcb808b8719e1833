/*
 * NumberOfLayers starts at 1, so each member's value equals its layer count; the TddScp
 * NumberOfLayers starts at 0.
 */
namespace BriroDor.Measurements.Lte.FddScp.AdvancedDL5
{
    public enum DiversityMethod
    {
        Off = 0,
        TxDiversity,
        SpatialMultiplexing
    }

    public enum NumberOfLayers
    {
        OneLayer = 1,
        TwoLayers,
        ThreeLayers,
        FourLayers
    }

    public enum PrecodingMethod
    {
        WithoutCDD = 1,
        LargeDelayCDD
    }
}
