// Stand-in for the host platform's data model: IDynamicMinMax (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IDynamicMinMax<T1, T2>
    {
        object DynamicMax { get; set; }
        object DynamicMin { get; set; }
    }
}
