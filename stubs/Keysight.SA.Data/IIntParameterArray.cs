// Stand-in for the host platform's data model: IIntParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IIntParameterArray
    {
    }
}
