// Stand-in for the host platform's physics and hardware layer: ForwardLinkSyncWords (BriroDor.Physics1xEvDo.Sync).
namespace BriroDor.Physics1xEvDo.Sync
{
    public class ForwardLinkSyncWords
    {
    }
}
