// Stand-in for the host platform's data model: IbemSweep (BriroDor.Types).
namespace BriroDor.Types
{
    public class IbemSweep : BriroDor.MAC.MacEngineBase
    {
    }
}
