// Stand-in for the host platform's services: ScpiViewSwitchDepInfo (WlanCommon).
namespace WlanCommon
{
    public class ScpiViewSwitchDepInfo
    {
        public ScpiViewSwitchDepInfo(object a0, string a1) { }
        public ScpiViewSwitchDepInfo() { }
    }
}
