// Stand-in for the host platform's command (SCPI) and UI layer: LteTddInterface (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class LteTddInterface : BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public global::BriroDor.MAC.Sequencer.AcpInterface Acp { get; set; }
        public global::BriroDor.MAC.Sequencer.LteCevmTddInterface Cevm { get; set; }
        public global::BriroDor.MAC.Sequencer.ObwInterface Obw { get; set; }
        public global::BriroDor.MAC.Sequencer.LteTddPvtInterface Pvt { get; set; }
        public global::BriroDor.MAC.Sequencer.SemInterface Sem { get; set; }
    }
}
