// Stand-in for the host platform's services: FpgaUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class FpgaUtil
    {
        public static bool TimeDomainScanFpgaIsLoaded { get; set; }
    }
}
