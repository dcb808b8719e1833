// Stand-in for the host platform's data model: reSaveRecallType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum reSaveRecallType
    {
        Original,
    }
}
