// Stand-in for the host platform's data model: VsaError (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class VsaError
    {
        public static int VSA_E_OPERATION_FAILED { get; set; }
    }
}
