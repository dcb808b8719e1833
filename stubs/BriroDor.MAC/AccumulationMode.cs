// Stand-in for the host platform's measurement engines and signal processing: AccumulationMode (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum AccumulationMode
    {
        Manual,
        Off,
        Interval,
        Sample,
        Period,
        MinHold,
    }
}
