// Stand-in for the host platform's data model: ITimeFreqParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface ITimeFreqParameterArray : IDoubleParameterArray
    {
        new ITimeFreqParameter this[int index] { get; }
        new ITimeFreqParameter ElementType { get; set; }
    }
}
