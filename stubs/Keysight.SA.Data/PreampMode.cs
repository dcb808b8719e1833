// Stand-in for the host platform's data model: PreampMode (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum PreampMode
    {
        FullRange,
        High,
        Low,
        LowBand,
        Low_Band,
        Off,
        On,
        Preamp1,
        Preamp2,
        PreampOff,
        RF,
    }
}
