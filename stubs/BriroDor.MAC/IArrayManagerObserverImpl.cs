// Stand-in for the host platform's measurement engines and signal processing: IArrayManagerObserverImpl (BriroDor.MAC).
namespace BriroDor.MAC
{
    public interface IArrayManagerObserverImpl
    {
        event System.EventHandler AllocateArraySegments;
        Agilent.Common.MemoryManager.ArraySegmentEx<float> AllocSegment(Agilent.Common.MemoryManager.ArraySegmentEx<float> segment, int maxLength);
    }
}
