// Stand-in for the host platform's data model: IIntParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IIntParameterArray : IParameterArray<int>, INumericParameterArray<int>
    {
        new IIntParameter this[int index] { get; }
        new IIntParameter ElementType { get; set; }
        new int MinimumValue { get; set; }
        new int MaximumValue { get; set; }
    }
}
