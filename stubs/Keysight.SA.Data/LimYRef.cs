// Stand-in for the host platform's data model: LimYRef (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LimYRef
    {
        public static int Data { get; set; }
        public static int Set { get; set; }
    }
}
