// Stand-in for the host platform's services: IArraySegmentEx (Agilent.Common.MemoryManager).
namespace Agilent.Common.MemoryManager
{
    public interface IArraySegmentEx<T> : global::System.Collections.Generic.IEnumerable<T>
    {
        int Length { get; set; }
        int Count { get; }
        T this[int index] { get; set; }
        void Resize(int length);
        T[] InnerArray();
        T[] ToArray();
        void CopyTo(T[] dest);
        void CopyTo(T[] dest, int dstIndex);
        void CopyTo(T[] dest, int srcIndex, int dstIndex, int count);
        void CopyTo(IArraySegmentEx<T> dest);
        void CopyTo(IArraySegmentEx<T> dest, int dstIndex);
        void CopyTo(IArraySegmentEx<T> dest, int srcIndex, int dstIndex, int count);
        void CopyTo(IArraySegmentEx<T> dest, int srcIndex, int dstIndex, int count, bool truncateTo);
        void CopyTo<TOut>(IArraySegmentEx<TOut> dest);
        void CopyTo<TOut>(IArraySegmentEx<TOut> dest, int dstIndex);
        void CopyTo<TOut>(IArraySegmentEx<TOut> dest, int srcIndex, int dstIndex, int count);
        void CopyTo<TOut>(IArraySegmentEx<TOut> dest, int srcIndex, int dstIndex, int count, bool truncateTo);
        global::Keysight.SA.Data.SAListValue<T> GetSAListValue();
        global::Keysight.SA.Data.SAListValue<T> CopyAndGetSAListValue(IArraySegmentEx<T> copy);
        global::Keysight.SA.Data.SAListValue<TOut> CopyAndGetSAListValue<TOut>(IArraySegmentEx<TOut> copy);
        global::Keysight.SA.Data.SAListValue<TOut> CopyAndGetSAListValue<TIn, TOut>(IArraySegmentEx<TOut> copy);
    }
}
