// Stand-in for the host platform's data model: SettingMeta (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SettingMeta
    {
        public static object RecallType { get; set; }
    }
}
