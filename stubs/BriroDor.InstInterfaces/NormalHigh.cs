// Stand-in for the host platform's data model: NormalHigh (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class NormalHigh
    {
        public static object NORMAL { get; set; }
        public static object Normal { get; set; }
    }
}
