// Stand-in for the host platform's VSA engine: LogicalChannelId (BriroDor.VsaAssets).
namespace BriroDor.VsaAssets
{
    public class LogicalChannelId
    {
    }
}
