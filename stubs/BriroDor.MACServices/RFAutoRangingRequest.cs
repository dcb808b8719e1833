// Stand-in for the host platform's measurement engines and signal processing: RFAutoRangingRequest (BriroDor.MACServices).
namespace BriroDor.MACServices
{
    public class RFAutoRangingRequest
    {
    }
}
