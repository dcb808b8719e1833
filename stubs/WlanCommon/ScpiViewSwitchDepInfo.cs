// Stand-in for the host platform's services: ScpiViewSwitchDepInfo (WlanCommon).
namespace WlanCommon
{
    public class ScpiViewSwitchDepInfo : global::Common.DR.DependencyInfo
    {
        public ScpiViewSwitchDepInfo(global::Keysight.SA.Data.IParameter viewSwitch, string name) : base(null, name) { _externalObj = viewSwitch; }
        public ScpiViewSwitchDepInfo() { }
    }
}
