// Stand-in for the host platform's data model: IDataObject (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IDataObject
    {
    }
}
