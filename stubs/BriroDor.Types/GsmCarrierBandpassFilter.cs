// Stand-in for the host platform's data model: GsmCarrierBandpassFilter (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmCarrierBandpassFilter
    {
        Off,
        HiPass,
        Multicarrier,
        MultiTolerant2p4MHz,
        MT_BBPF,
        MultiCarrier,
        On,
        Wide,
    }
}
