// Stand-in for the host platform's data model: Cdma2kInterface (BriroDor.Types). The list sequencer engine's cdma2000
// mode interface: it holds one interface a measurement, which the leased cdma2000 measurements set up.
namespace BriroDor.Types
{
    public class Cdma2kInterface : global::BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public global::BriroDor.MAC.Sequencer.SemInterface Sem { get; set; } = new global::BriroDor.MAC.Sequencer.SemInterface();
        public global::BriroDor.MAC.Sequencer.AcpInterface Acp { get; set; } = new global::BriroDor.MAC.Sequencer.AcpInterface();
        public global::BriroDor.MAC.Sequencer.ObwInterface Obw { get; set; } = new global::BriroDor.MAC.Sequencer.ObwInterface();
        public global::BriroDor.MAC.Sequencer.CdmaRhoInterface CdmaRho { get; set; } = new global::BriroDor.MAC.Sequencer.CdmaRhoInterface();
        public global::BriroDor.MAC.Sequencer.EvmQInterface EvmQ { get; set; } = new global::BriroDor.MAC.Sequencer.EvmQInterface();
    }
}
