// Stand-in for the host platform's measurement engines and signal processing: ParamsValidity (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ParamsValidity
    {
        public static object Modified { get; set; }
        public static object Truncated { get; set; }
    }
}
