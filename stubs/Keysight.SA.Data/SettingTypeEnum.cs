// Stand-in for the host platform's data model: SettingTypeEnum (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum SettingTypeEnum
    {
        SaveRecallType,
        Auto,
        File,
        Preset,
        Production,
        User,
    }
}
