// Stand-in for the host platform's services: MacLseqMeasBase (BriroDor.Application).
namespace BriroDor.Application
{
    public class MacLseqMeasBase : BriroDor.MAC.MacEngineBase
    {
    }
}
