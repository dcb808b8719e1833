// Stand-in for the host platform's measurement engines and signal processing: BtIbemInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class BtIbemInterface : BriroDor.Types.BtAcpInterface
    {
    }
}
