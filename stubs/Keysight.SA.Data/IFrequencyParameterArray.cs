// Stand-in for the host platform's data model: IFrequencyParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IFrequencyParameterArray : IDoubleParameterArray
    {
        new IFrequencyParameter this[int index] { get; }
        new IFrequencyParameter ElementType { get; set; }
    }
}
