// Stand-in for the host platform's measurement engines and signal processing: MeasInterfaceBase (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class MeasInterfaceBase
    {
    }
}
