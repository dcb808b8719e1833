// Stand-in for the host platform's services: Storage (Keysight.SA.Framework).
namespace Keysight.SA.Framework
{
    public class Storage
    {
        public enum SaveRecallType
        {
            Configuration,
            HardwareSpecific,
            Nothing,
            RecallSession,
        }
    }
}
