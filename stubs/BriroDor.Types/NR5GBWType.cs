// Stand-in for the host platform's data model: NR5GBWType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum NR5GBWType
    {
        BW_5MHz,
        BW_20MHz,
        BW_50MHz,
        BW_100MHz,
        BW_200MHz,
        BW5MHz,
        BW20MHz,
        BW50MHz,
        BW100MHz,
        BW200MHz,
        NR5GBW5_MHz,
    }
}
