// Stand-in for the host platform's services: RtPowergramViewDepInfo (BriroDor.GPSA.Rules).
namespace BriroDor.GPSA.Rules
{
    public class RtPowergramViewDepInfo
    {
    }
}
