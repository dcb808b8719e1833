// Stand-in for the host platform's data model: WiMaxVsaOFDMABurstAllocType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum WiMaxVsaOFDMABurstAllocType
    {
        Rectangular,
        Vertical,
        WiMaxVsaOFDMABurstAllocTypeRectangle,
        WiMaxVsaOFDMABurstAllocTypeWrap,
    }
}
