// Stand-in for the host platform's measurement engines and signal processing: NumSetPoints (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class NumSetPoints
    {
        public static int Value { get; set; }
    }
}
