// Stand-in for the host platform's data model: EvdoInterface (BriroDor.Types).
namespace BriroDor.Types
{
    public class EvdoInterface : global::BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public global::BriroDor.MAC.Sequencer.SemInterface Sem { get; set; }
        public global::BriroDor.MAC.Sequencer.AcpInterface Acp { get; set; }
        public global::BriroDor.MAC.Sequencer.ObwInterface Obw { get; set; }
        public global::BriroDor.MAC.Sequencer.EvdoRhoInterface TRho { get; set; }
    }
}
