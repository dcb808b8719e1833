// Stand-in for the host platform's data model: IStringParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IStringParameterArray : IParameterArray<string>
    {
        new IStringParameter this[int index] { get; }
        new IStringParameter ElementType { get; set; }
    }
}
