// Stand-in for the host platform's data model: BandFunctionMode (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum BandFunctionMode
    {
        BandPower,
        BandSpan_BandFunc,
        Density,
        MarkerSpanOn,
        NoiseDensity,
        None,
        Normal,
        Off,
        Peak,
        Power,
        RmsPower,
        Signal,
        TotalPower,
    }
}
