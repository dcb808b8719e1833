// Stand-in for the host platform's measurement engines and signal processing: ErrorCode (BriroDor.MacUtilities).
namespace BriroDor.MacUtilities
{
    public class ErrorCode
    {
        public static double DBL_NON_4AMBLE_BURST { get; set; }
    }
}
