// Stand-in for the host platform's services: WpfSimpleViewSwitchDepInfo (WlanCommon).
namespace WlanCommon
{
    public class WpfSimpleViewSwitchDepInfo
    {
        public object Measinfo { get; set; }
        public global::System.Collections.Generic.Dictionary<System.Enum, string> ViewNameTable { get; set; }
        public string ViewSwitchDataKey { get; set; }
        public WpfSimpleViewSwitchDepInfo(global::Keysight.SA.Data.DataDictionary a0, string[] a1) { }
        public WpfSimpleViewSwitchDepInfo() { }
    }
}
