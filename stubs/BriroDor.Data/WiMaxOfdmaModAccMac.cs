// Stand-in for the host platform's data model: WiMaxOfdmaModAccMac (BriroDor.Data).
namespace BriroDor.Data
{
    public class WiMaxOfdmaModAccMac : BriroDor.MAC.MacEngineBase
    {
    }
}
