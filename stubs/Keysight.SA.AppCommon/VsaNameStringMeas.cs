// Stand-in for the host platform's services: VsaNameStringMeas (Keysight.SA.AppCommon).
namespace Keysight.SA.AppCommon
{
    public class VsaNameStringMeas
    {
        public static string DisplayLayout => nameof(DisplayLayout);
    }
}
