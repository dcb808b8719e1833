// Stand-in for the host platform's services: WpfSimpleViewSwitchDepInfo (WlanCommon).
namespace WlanCommon
{
    public class WpfSimpleViewSwitchDepInfo : global::Common.DR.DependencyInfo
    {
        public object Measinfo { get; set; }
        public global::System.Collections.Generic.Dictionary<System.Enum, string> ViewNameTable { get; set; }
        public string ViewSwitchDataKey { get; set; }
        public WpfSimpleViewSwitchDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, string[] superiors) : base(superiors) { _data = _dic = dataDictionary; }
        public WpfSimpleViewSwitchDepInfo() { }
    }
}
