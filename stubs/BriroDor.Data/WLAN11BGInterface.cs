// Stand-in for the host platform's data model: WLAN11BGInterface (BriroDor.Data).
namespace BriroDor.Data
{
    public class WLAN11BGInterface : BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
    }
}
