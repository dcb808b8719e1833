// Stand-in for the host platform's data model: WiMaxVsaOFDMAWrapType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum WiMaxVsaOFDMAWrapType
    {
        WiMAXWrapTypeNoWrap,
        WiMAXWrapTypeWrap,
        WiMaxVsaOFDMAWrapSubch,
        WiMaxVsaOFDMAWrapSym,
        WrapUL,
    }
}
