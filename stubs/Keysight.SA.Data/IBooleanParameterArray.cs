// Stand-in for the host platform's data model: IBooleanParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IBooleanParameterArray : IParameterArray<bool>
    {
        new IBooleanParameter this[int index] { get; }
        new IBooleanParameter ElementType { get; set; }
    }
}
