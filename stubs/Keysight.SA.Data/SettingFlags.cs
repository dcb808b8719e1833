// Stand-in for the host platform's data model: SettingFlags (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum SettingFlags
    {
        MutableGUISettings,
        None,
        SaveRecallOrder,
    }
}
