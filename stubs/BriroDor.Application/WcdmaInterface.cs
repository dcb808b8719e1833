// Stand-in for the host platform's services: WcdmaInterface (BriroDor.Application).
namespace BriroDor.Application
{
    public class WcdmaInterface : global::BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public global::BriroDor.MAC.Sequencer.AcpInterface Acp { get; set; }
        public global::BriroDor.MAC.Sequencer.CdpInterface Cdp { get; set; }
        public global::BriroDor.MAC.Sequencer.EvmQInterface EvmQ { get; set; }
        public global::BriroDor.MAC.Sequencer.ObwInterface Obw { get; set; }
        public global::BriroDor.MAC.Sequencer.PhaseDiscConInterface PhaseDiscCon { get; set; }
        public global::BriroDor.MAC.Sequencer.SemInterface Sem { get; set; }
        public global::BriroDor.MAC.Sequencer.WcdmaLoopbackBerInterface WcdmaLBER { get; set; }
        public global::BriroDor.MAC.Sequencer.WcdmaRhoInterface WcdmaRho { get; set; }
    }
}
