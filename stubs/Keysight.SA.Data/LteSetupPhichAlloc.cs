// Stand-in for the host platform's data model: LteSetupPhichAlloc (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteSetupPhichAlloc
    {
        public static int Auto { get; set; }
        public static int Type1 { get; set; }
        public static int Type1by2 { get; set; }
        public static int Type1by6 { get; set; }
        public static int Type2 { get; set; }
    }
}
