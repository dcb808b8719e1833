// Stand-in for the host platform's data model: LowPassFilter (BriroDor.Types).
namespace BriroDor.Types
{
    public enum LowPassFilter
    {
        Off,
        _3kHz,
        _15kHz,
        _30kHz,
        _80kHz,
        _Off300kHz,
        _OffBlocked,
    }
}
