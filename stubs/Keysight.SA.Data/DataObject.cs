// Stand-in for the host platform's data model: DataObject (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class DataObject
    {
    }
}
