// Stand-in for the host platform's measurement engines and signal processing: ModeInterfaceBase (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class ModeInterfaceBase : BriroDor.MAC.MacMeasVariablesBase
    {
        public static string GetRadioStdInterfaceName(BriroDor.Types.ListSequencerRadioStandard radioStandard) { return default; }
        public string Name { get; set; }
        public BriroDor.Types.RadioDevice RadioDevice { get; set; }
    }
}
