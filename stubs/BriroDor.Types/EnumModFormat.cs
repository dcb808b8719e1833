// Stand-in for the host platform's data model: EnumModFormat (BriroDor.Types).
namespace BriroDor.Types
{
    public enum EnumModFormat
    {
        QPSK,
        _16QAM,
        _64QAM,
        _8PSK,
        _32APSK,
    }
}
