// Stand-in for the host platform's data model: BtAcpInterface (BriroDor.Types).
namespace BriroDor.Types
{
    public class BtAcpInterface : BriroDor.MAC.Sequencer.MeasInterfaceBase
    {
    }
}
