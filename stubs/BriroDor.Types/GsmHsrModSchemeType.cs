// Stand-in for the host platform's data model: GsmHsrModSchemeType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmHsrModSchemeType
    {
        Qam16,
        Qpsk,
        Qam32,
        HsrQam16,
        HsrQam32,
        QPSK,
        QAM16,
        QAM32,
        EdgeHsrQpsk,
        EdgeHsr16Qam,
        EdgeHsr32Qam,
        E16qam,
        E32qam,
        SixteenQam,
        ThirtyTwoQam,
    }
}
