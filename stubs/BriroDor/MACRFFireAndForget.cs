// Stand-in for the host platform's services: MACRFFireAndForget (BriroDor).
namespace BriroDor
{
    public class MACRFFireAndForget
    {
    }
}
