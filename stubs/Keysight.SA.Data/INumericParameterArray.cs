// Stand-in for the host platform's data model: INumericParameterArray (Keysight.SA.Data), an array
// of numeric parameters sharing one range.
namespace Keysight.SA.Data
{
    public interface INumericParameterArray : IParameterArray
    {
        double MinimumValue { get; set; }
        double MaximumValue { get; set; }
    }

    public interface INumericParameterArray<T> : INumericParameterArray
    {
    }
}
