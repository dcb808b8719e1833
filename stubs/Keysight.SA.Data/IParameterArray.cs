// Stand-in for the host platform's data model: IParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IParameterArray
    {
    }
    public interface IParameterArray<T>
    {
    }
}
