// Stand-in for the host platform's data model: WimaxOfdmaFrameDuration (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum WimaxOfdmaFrameDuration
    {
        FiveMS,
        FourMS,
    }
}
