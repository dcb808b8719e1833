// Stand-in for the host platform's data model: BerModFormatType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum BerModFormatType
    {
        QPSK,
        QAM16,
        QAM64,
    }
}
