// Stand-in for the host platform's data model: SettingTypeEnum (Keysight.SA.Data), holder of the
// save/recall flags a setting's SaveRecallType is combined from.
namespace Keysight.SA.Data
{
    public static class SettingTypeEnum
    {
        [System.Flags]
        public enum SaveRecallType
        {
            Auto = 1,
            File = 2,
            Preset = 4,
            Production = 8,
            User = 16,
        }
    }
}
