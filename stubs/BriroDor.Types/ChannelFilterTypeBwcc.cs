// Stand-in for the host platform's data model: ChannelFilterTypeBwcc (BriroDor.Types).
namespace BriroDor.Types
{
    public class ChannelFilterTypeBwcc
    {
    }
}
