// Stand-in for the host platform's data model: WlanInterface (BriroDor.Types).
namespace BriroDor.Types
{
    public class WlanInterface : BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
    }
}
