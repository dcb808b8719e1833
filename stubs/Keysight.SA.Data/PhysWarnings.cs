// Stand-in for the host platform's data model: PhysWarnings (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class PhysWarnings
    {
        public static long swGattWear { get; set; }
    }
}
