// Stand-in for the host platform's data model: HardwareConfigurationInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class HardwareConfigurationInfo
    {
        public global::System.Collections.ObjectModel.Collection<global::System.Collections.ObjectModel.Collection<object>> GetChannelRoles(global::BriroDor.Vsa.ChannelId[] p0) { return default(global::System.Collections.ObjectModel.Collection<global::System.Collections.ObjectModel.Collection<object>>); }
        public object GetInstrumentRoles(int p0) { return default(object); }
        public void Initialize(global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::BriroDor.Vsa.HardwareInstrumentInfo>> p0) { }
        public bool IsValid(global::System.Collections.Generic.List<global::BriroDor.VsaAssets.LogicalChannelId> p0) { return default(bool); }
        public void SetGroupInfo(global::System.Collections.Generic.List<global::Keysight.SA.Data.HardwareGroupInfo> p0) { }
        public global::BriroDor.Vsa.ChannelId[] ChannelIds { get; set; }
    }
}
