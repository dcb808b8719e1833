// Stand-in for the host platform's services: WpfSimpleViewSwitchDepInfo (WlanCommon).
namespace WlanCommon
{
    public class WpfSimpleViewSwitchDepInfo
    {
    }
}
