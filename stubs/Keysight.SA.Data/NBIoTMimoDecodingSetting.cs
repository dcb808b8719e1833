// Stand-in for the host platform's data model: NBIoTMimoDecodingSetting (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NBIoTMimoDecodingSetting
    {
        public static int GppMimoDecoding { get; set; }
        public static int JointEqualization { get; set; }
        public static int Off { get; set; }
    }
}
