// Stand-in for the host platform's data model: AppSetting (Keysight.SA.Data), with its save/recall kinds.
namespace Keysight.SA.Data
{
    public class AppSetting
    {
        public enum SaveRecallType
        {
            Local,
            NotSaved,
            Persistent,
        }
    }
}
