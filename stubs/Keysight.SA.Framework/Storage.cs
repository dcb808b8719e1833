// Stand-in for the host platform's services: Storage (Keysight.SA.Framework).
namespace Keysight.SA.Framework
{
    public class Storage
    {
        public static object SaveRecallType { get; set; }
    }
}
