// Stand-in for the host platform's services: HwClipParameterNames (BriroDor.GPSA), the keys of
// the hardware clip limits in the active platform database.
namespace BriroDor.GPSA
{
    public static class HwClipParameterNames
    {
        public const string CurrentCfHwClipMax = "CurrentCfHwClipMax";
        public const string CurrentCfHwClipMin = "CurrentCfHwClipMin";
    }
}
