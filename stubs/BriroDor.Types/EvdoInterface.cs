// Stand-in for the host platform's data model: EvdoInterface (BriroDor.Types). The list sequencer engine's 1xEV-DO
// mode interface: it holds one interface a measurement, which the leased 1xEV-DO measurements set up.
namespace BriroDor.Types
{
    public class EvdoInterface : global::BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public global::BriroDor.MAC.Sequencer.SemInterface Sem { get; set; } = new global::BriroDor.MAC.Sequencer.SemInterface();
        public global::BriroDor.MAC.Sequencer.AcpInterface Acp { get; set; } = new global::BriroDor.MAC.Sequencer.AcpInterface();
        public global::BriroDor.MAC.Sequencer.ObwInterface Obw { get; set; } = new global::BriroDor.MAC.Sequencer.ObwInterface();
        public global::BriroDor.MAC.Sequencer.EvdoRhoInterface TRho { get; set; } = new global::BriroDor.MAC.Sequencer.EvdoRhoInterface();
    }
}
