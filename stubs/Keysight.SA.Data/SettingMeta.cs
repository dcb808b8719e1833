// Stand-in for the host platform's data model: SettingMeta (Keysight.SA.Data), with its recall kinds.
namespace Keysight.SA.Data
{
    public class SettingMeta
    {
        public enum RecallType
        {
            GroupBehaviorAutoPersistMeasurement,
        }
    }
}
