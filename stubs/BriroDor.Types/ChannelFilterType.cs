// Stand-in for the host platform's data model: ChannelFilterType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ChannelFilterType
    {
    }
}
