// Stand-in for the host platform's services: ScpiViewSwitchDepInfo (WlanCommon).
namespace WlanCommon
{
    public class ScpiViewSwitchDepInfo
    {
    }
}
