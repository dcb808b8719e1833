// Stand-in for the host platform's data model: ITimeParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface ITimeParameterArray : IDoubleParameterArray
    {
        new ITimeParameter this[int index] { get; }
        new ITimeParameter ElementType { get; set; }
    }
}
