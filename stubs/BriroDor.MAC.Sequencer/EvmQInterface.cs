// Stand-in for the host platform's measurement engines and signal processing: EvmQInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class EvmQInterface
    {
    }
}
