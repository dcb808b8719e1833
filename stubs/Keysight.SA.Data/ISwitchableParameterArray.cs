// Stand-in for the host platform's data model: ISwitchableParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface ISwitchableParameterArray : IParameterArray<double>, INumericParameterArray, IDoubleParameterArray
    {
        new ISwitchableParameter this[int index] { get; }
        new ISwitchableParameter ElementType { get; set; }
    }
}
