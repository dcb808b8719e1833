// Stand-in for the host platform's measurement engines and signal processing: GsmPferInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class GsmPferInterface
    {
    }
}
