// Stand-in for the host platform's data model: IDynamicMinMax (Keysight.SA.Data), the parameters
// whose values bound a parameter's range while it runs.
namespace Keysight.SA.Data
{
    public interface IDynamicMinMax<T1, T2>
    {
        INumericParameter DynamicMax { get; set; }
        INumericParameter DynamicMin { get; set; }
    }
}
