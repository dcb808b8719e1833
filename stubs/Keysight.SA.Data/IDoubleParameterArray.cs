// Stand-in for the host platform's data model: IDoubleParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IDoubleParameterArray : IParameterArray<double>, INumericParameterArray, System.Collections.Generic.IEnumerable<IDoubleParameter>
    {
        new IDoubleParameter this[int index] { get; }
        new IDoubleParameter ElementType { get; set; }
    }
}
