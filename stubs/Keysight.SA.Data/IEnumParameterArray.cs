// Stand-in for the host platform's data model: IEnumParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IEnumParameterArray
    {
    }
    public interface IEnumParameterArray<T>
    {
    }
}
