// Stand-in for the host platform's data model: IListParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IListParameter
    {
    }
}
