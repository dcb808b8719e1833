// Stand-in for the host platform's measurement engines and signal processing: WcdmaRhoInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class WcdmaRhoInterface
    {
    }
}
