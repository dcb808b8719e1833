// Stand-in for the host platform's data model: SystemTrig1OutDepInfo (BriroDor.Types).
namespace BriroDor.Types
{
    public class SystemTrig1OutDepInfo
    {
    }
}
