// Stand-in for the host platform's data model: IWiMaxOfdmaBurst (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IWiMaxOfdmaBurst
    {
        WiMaxVsaOFDMABurstAllocType AllocType { get; set; }
        int SubchInterval { get; set; }
        int SubchOffset { get; set; }
    }
}
