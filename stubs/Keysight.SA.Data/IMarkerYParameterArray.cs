// Stand-in for the host platform's data model: IMarkerYParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IMarkerYParameterArray : IDoubleParameterArray
    {
        new IMarkerYParameter this[int index] { get; }
        new IMarkerYParameter ElementType { get; set; }
    }
}
