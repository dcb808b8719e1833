// Stand-in for the host platform's data model: WlanRuSize (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WlanRuSize
    {
        AXRU_26,
        AXRU_52,
        AXRU_106,
        AXRU_242,
        AXRU_484,
        AXRU_996,
        AXRU_1992,
    }
}
