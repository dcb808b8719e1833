// Stand-in for the host platform's physics and hardware layer: ChannelDescriptor (BriroDor.Physics1xEvDo.Chan).
namespace BriroDor.Physics1xEvDo.Chan
{
    public class ChannelDescriptor
    {
    }
}
