// Stand-in for the host platform's data model: ListSequencerBasicEvmModulationFormat (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ListSequencerBasicEvmModulationFormat
    {
        EDGE8PSK,
        GMSK,
        Zigbee,
        Z_wave,
    }
}
