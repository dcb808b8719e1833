// Stand-in for the host platform's services: IArraySegmentEx (Agilent.Common.MemoryManager).
namespace Agilent.Common.MemoryManager
{
    public interface IArraySegmentEx<T>
    {
        int Length { get; set; }
        T this[int index] { get; set; }
        void Resize(int length);
        T[] InnerArray();
        global::Keysight.SA.Data.SAListValue<T> CopyAndGetSAListValue(ArraySegmentEx<T> copy);
    }
}
