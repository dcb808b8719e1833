// Stand-in for the host platform's data model: NextBopModFormatType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum NextBopModFormatType
    {
        BPSK_QPSK,
        NEXT_BOP_MOD_FORMAT_16QAM,
        NEXT_BOP_MOD_FORMAT_64QAM,
        NEXT_BOP_MOD_FORMAT_QPSK,
        QAM16,
        QAM64,
        QPSK,
        QPSK_16QAM,
        QPSK_16QAM_64QAM,
    }
}
