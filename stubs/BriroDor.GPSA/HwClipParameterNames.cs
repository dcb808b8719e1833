// Stand-in for the host platform's services: HwClipParameterNames (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class HwClipParameterNames
    {
    }
}
