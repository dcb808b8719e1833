// Stand-in for the host platform's data model: DataModificationType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum DataModificationType
    {
        Stateful,
    }
}
