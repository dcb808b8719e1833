// Stand-in for the host platform's measurement engines and signal processing: LteCevmTddInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class LteCevmTddInterface : LteCevmInterface
    {
    }
}
