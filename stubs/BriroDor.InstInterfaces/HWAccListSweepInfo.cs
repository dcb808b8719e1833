// Stand-in for the host platform's data model: HWAccListSweepInfo (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class HWAccListSweepInfo
    {
    }
}
