// Stand-in for the host platform's services: WcdmaInterface (BriroDor.Application). The list sequencer engine's
// W-CDMA mode interface: it holds one interface a measurement, which the leased W-CDMA measurements set up.
namespace BriroDor.Application
{
    public class WcdmaInterface : global::BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public global::BriroDor.MAC.Sequencer.AcpInterface Acp { get; set; } = new global::BriroDor.MAC.Sequencer.AcpInterface();
        public global::BriroDor.MAC.Sequencer.CdpInterface Cdp { get; set; } = new global::BriroDor.MAC.Sequencer.CdpInterface();
        public global::BriroDor.MAC.Sequencer.EvmQInterface EvmQ { get; set; } = new global::BriroDor.MAC.Sequencer.EvmQInterface();
        public global::BriroDor.MAC.Sequencer.ObwInterface Obw { get; set; } = new global::BriroDor.MAC.Sequencer.ObwInterface();
        public global::BriroDor.MAC.Sequencer.PhaseDiscConInterface PhaseDiscCon { get; set; } = new global::BriroDor.MAC.Sequencer.PhaseDiscConInterface();
        public global::BriroDor.MAC.Sequencer.SemInterface Sem { get; set; } = new global::BriroDor.MAC.Sequencer.SemInterface();
        public global::BriroDor.MAC.Sequencer.WcdmaLoopbackBerInterface WcdmaLBER { get; set; } = new global::BriroDor.MAC.Sequencer.WcdmaLoopbackBerInterface();
        public global::BriroDor.MAC.Sequencer.WcdmaRhoInterface WcdmaRho { get; set; } = new global::BriroDor.MAC.Sequencer.WcdmaRhoInterface();
    }
}
