// Stand-in for the host platform's services: LteUtilities (Keysight.SA.Infra.Licensing.Interop).
namespace Keysight.SA.Infra.Licensing.Interop
{
    public class LteUtilities
    {
        public static int SubcarPerResourceBlock { get; set; }
    }
}
