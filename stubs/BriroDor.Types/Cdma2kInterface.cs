// Stand-in for the host platform's data model: Cdma2kInterface (BriroDor.Types).
namespace BriroDor.Types
{
    public class Cdma2kInterface : BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
    }
}
