// Stand-in for the host platform's data model: EvdoInterface (BriroDor.Types).
namespace BriroDor.Types
{
    public class EvdoInterface : BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
    }
}
