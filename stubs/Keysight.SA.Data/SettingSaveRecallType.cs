// Stand-in for the host platform's data model: SettingSaveRecallType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum SettingSaveRecallType
    {
    }
}
