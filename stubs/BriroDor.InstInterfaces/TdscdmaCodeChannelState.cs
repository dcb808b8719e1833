// Stand-in for the host platform's data model: TdscdmaCodeChannelState (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public enum TdscdmaCodeChannelState
    {
        On,
    }
}
