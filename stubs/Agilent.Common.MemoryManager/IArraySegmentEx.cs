// Stand-in for the host platform's services: IArraySegmentEx (Agilent.Common.MemoryManager).
namespace Agilent.Common.MemoryManager
{
    public interface IArraySegmentEx<T>
    {
    }
}
