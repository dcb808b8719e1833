// Stand-in for the host platform's measurement engines and signal processing: ScpiStatusNumberExtensions (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ScpiStatusNumberExtensions
    {
        public static System.Enum RbwTooNarrow { get; set; }
    }
}
