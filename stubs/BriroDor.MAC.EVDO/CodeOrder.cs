// Stand-in for the host platform's measurement engines and signal processing: CodeOrder (BriroDor.MAC.EVDO).
namespace BriroDor.MAC.EVDO
{
    public class CodeOrder
    {
        public static object Block0F_Block1F { get; set; }
        public static object Block1F_Block0F { get; set; }
        public static object IQ { get; set; }
        public static object WALSH { get; set; }
    }
}
