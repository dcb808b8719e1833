// Stand-in for the host platform's data model: TunedRfLvlIfBwMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum TunedRfLvlIfBwMode
    {
        BW10Hz,
        BW75Hz,
        BW30kHz,
        BW200kHz,
        Normal,
        VeryNarrow,
        Narrow,
        Wideband_1,
        Wideband_2,
        NARROW,
    }
}
