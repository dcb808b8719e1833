// Stand-in for the host platform's services: DataContainerId (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class DataContainerId
    {
        public static uint UpdateTrace { get; set; }
    }
}
