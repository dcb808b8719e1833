// Stand-in for the host platform's data model: SystemTrig3OutDepInfo (BriroDor.Types).
namespace BriroDor.Types
{
    public class SystemTrig3OutDepInfo
    {
    }
}
