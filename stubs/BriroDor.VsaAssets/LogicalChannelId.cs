// Stand-in for the host platform's VSA engine: LogicalChannelId (BriroDor.VsaAssets).
namespace BriroDor.VsaAssets
{
    public class LogicalChannelId
    {
        public System.Collections.Generic.List<BriroDor.Vsa.ChannelId> ChannelIds { get; set; } = new System.Collections.Generic.List<BriroDor.Vsa.ChannelId>();
        public object Operation { get; set; }
        public LogicalChannelId() { }
        public LogicalChannelId(object operation, BriroDor.Vsa.ChannelId channelId) { }
        public LogicalChannelId(object operation, BriroDor.Vsa.ChannelId channelId1, BriroDor.Vsa.ChannelId channelId2) { }
    }
}
