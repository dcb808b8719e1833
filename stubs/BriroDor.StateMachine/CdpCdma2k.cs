// Stand-in for the host platform's services: CdpCdma2k (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class CdpCdma2k
    {
    }
}
