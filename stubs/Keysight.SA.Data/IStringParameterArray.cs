// Stand-in for the host platform's data model: IStringParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IStringParameterArray
    {
    }
}
