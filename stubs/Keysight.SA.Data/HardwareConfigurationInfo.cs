// Stand-in for the host platform's data model: HardwareConfigurationInfo (Keysight.SA.Data). It keeps the
// instruments it is given, node by node, and hands them back as each node's instrument roles.
namespace Keysight.SA.Data
{
    public class HardwareConfigurationInfo
    {
        public global::System.Collections.ObjectModel.Collection<global::System.Collections.ObjectModel.Collection<object>> GetChannelRoles(global::BriroDor.Vsa.ChannelId[] p0) { return default(global::System.Collections.ObjectModel.Collection<global::System.Collections.ObjectModel.Collection<object>>); }
        public global::System.Collections.ObjectModel.Collection<object> GetInstrumentRoles(int node) { var roles = new global::System.Collections.ObjectModel.Collection<object>(); if (_instruments != null && node >= 0 && node < _instruments.Count) foreach (var i in _instruments[node]) roles.Add(i); return roles; }
        public void Initialize(global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::BriroDor.Vsa.HardwareInstrumentInfo>> p0) { _instruments = p0; }
        public bool IsValid(global::System.Collections.Generic.List<global::BriroDor.VsaAssets.LogicalChannelId> p0) { return default(bool); }
        public void SetGroupInfo(global::System.Collections.Generic.List<global::Keysight.SA.Data.HardwareGroupInfo> p0) { }
        public global::BriroDor.Vsa.ChannelId[] ChannelIds { get; set; }
        private global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::BriroDor.Vsa.HardwareInstrumentInfo>> _instruments;
    }
}
