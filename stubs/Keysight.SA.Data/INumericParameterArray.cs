// Stand-in for the host platform's data model: INumericParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface INumericParameterArray
    {
    }
    public interface INumericParameterArray<T>
    {
    }
}
