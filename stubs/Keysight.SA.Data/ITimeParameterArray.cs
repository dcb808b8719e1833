// Stand-in for the host platform's data model: ITimeParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface ITimeParameterArray
    {
    }
}
