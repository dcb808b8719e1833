// Stand-in for the host platform's data model: Mask (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class Mask
    {
        public static int eLowerMask { get; set; }
        public static int eUpperMask { get; set; }
    }
}
