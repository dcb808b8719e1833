// Stand-in for the host platform's data model: WLAN11AGInterface (BriroDor.Types).
namespace BriroDor.Types
{
    public class WLAN11AGInterface : BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
    }
}
