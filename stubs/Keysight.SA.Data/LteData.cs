// Stand-in for the host platform's data model: LteData (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteData
    {
        public static int numSymPerExtSlot { get; set; }
        public static int numSymPerSlot { get; set; }
    }
}
