// Stand-in for the host platform's data model: WlanInterface (BriroDor.Types). The list sequencer engine's WLAN mode
// interface: it holds one interface a measurement, which the leased WLAN measurements set up.
namespace BriroDor.Types
{
    public class WlanInterface : global::BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public global::BriroDor.MAC.Sequencer.SemInterface Sem { get; set; } = new global::BriroDor.MAC.Sequencer.SemInterface();
        public global::BriroDor.MAC.Sequencer.ObwInterface Obw { get; set; } = new global::BriroDor.MAC.Sequencer.ObwInterface();
        public global::BriroDor.MAC.Sequencer.MeasInterfaceBase WlanEvm { get; set; } = new global::BriroDor.MAC.WLANEVMInterface();
        public global::BriroDor.MAC.Sequencer.MeasInterfaceBase EvmMimo { get; set; } = new global::BriroDor.MAC.Sequencer.WlanSwitchMimoEvmInterface();
    }
}
