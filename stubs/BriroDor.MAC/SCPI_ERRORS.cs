// Stand-in for the host platform's measurement engines and signal processing: SCPI_ERRORS (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class SCPI_ERRORS
    {
        public static object TooManyValues { get; set; }
        public static object ValueClipped { get; set; }
    }
}
