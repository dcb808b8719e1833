// Stand-in for the host platform's data model: HardwareConfigurationInfo (Keysight.SA.Data). It keeps the
// instruments it is given, node by node, and hands them back as each node's instrument roles.
namespace Keysight.SA.Data
{
    public class HardwareConfigurationInfo
    {
        public global::System.Collections.ObjectModel.Collection<global::System.Collections.ObjectModel.Collection<object>> GetChannelRoles(global::BriroDor.Vsa.ChannelId[] channelIds) { return default(global::System.Collections.ObjectModel.Collection<global::System.Collections.ObjectModel.Collection<object>>); }
        public global::System.Collections.ObjectModel.Collection<object> GetInstrumentRoles(int node) { var roles = new global::System.Collections.ObjectModel.Collection<object>(); if (_instruments != null && node >= 0 && node < _instruments.Count) foreach (var i in _instruments[node]) roles.Add(i); return roles; }
        public void Initialize(global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::BriroDor.Vsa.HardwareInstrumentInfo>> instruments) { _instruments = instruments; }
        public bool IsValid(global::System.Collections.Generic.List<global::BriroDor.VsaAssets.LogicalChannelId> logicalChannelIds) { return default(bool); }
        public void SetGroupInfo(global::System.Collections.Generic.List<global::Keysight.SA.Data.HardwareGroupInfo> groupInfo) { }
        public global::BriroDor.Vsa.ChannelId[] ChannelIds { get; set; }
        private global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::BriroDor.Vsa.HardwareInstrumentInfo>> _instruments;
    }
}
