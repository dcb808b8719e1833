// Stand-in for the host platform's data model: NativeArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NativeArray<T>
    {
        public int Length { get; set; }
    }
}
