// Stand-in for the host platform's data model: Cdma2kInterface (BriroDor.Types).
namespace BriroDor.Types
{
    public class Cdma2kInterface : global::BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public global::BriroDor.MAC.Sequencer.SemInterface Sem { get; set; }
        public global::BriroDor.MAC.Sequencer.AcpInterface Acp { get; set; }
        public global::BriroDor.MAC.Sequencer.ObwInterface Obw { get; set; }
        public global::BriroDor.MAC.Sequencer.CdmaRhoInterface CdmaRho { get; set; }
        public global::BriroDor.MAC.Sequencer.EvmQInterface EvmQ { get; set; }
    }
}
