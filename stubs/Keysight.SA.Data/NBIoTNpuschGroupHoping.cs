// Stand-in for the host platform's data model: NBIoTNpuschGroupHoping (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NBIoTNpuschGroupHoping
    {
        public static int Disabled { get; set; }
        public static int Enabled { get; set; }
    }
}
