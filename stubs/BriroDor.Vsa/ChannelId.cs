// Stand-in for the host platform's VSA engine: ChannelId (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class ChannelId
    {
        public ChannelId() { }
        public ChannelId(int p0) { }
    }
}
