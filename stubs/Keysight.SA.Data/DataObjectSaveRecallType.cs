// Stand-in for the host platform's data model: DataObjectSaveRecallType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum DataObjectSaveRecallType
    {
    }
}
