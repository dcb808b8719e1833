// Stand-in for the host platform's data model: IListParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IListParameterArray
    {
    }
}
