// Stand-in for the host platform's VSA engine: VsaMsgPriority (AgtVsaDataLib).
namespace AgtVsaDataLib
{
    public class VsaMsgPriority
    {
    }
}
