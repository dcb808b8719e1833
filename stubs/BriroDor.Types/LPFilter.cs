// Stand-in for the host platform's data model: LPFilter (BriroDor.Types).
namespace BriroDor.Types
{
    public enum LPFilter
    {
        Off,
        OFF = Off,
        Filter300Hz,
        Filter3kHz,
        Filter15kHz,
        Filter30kHz,
        Filter80kHz,
        Filter300kHz,
        Filter20to100kHz,
        Manual,
    }
}
