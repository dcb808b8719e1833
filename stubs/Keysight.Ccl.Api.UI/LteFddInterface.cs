// Stand-in for the host platform's command (SCPI) and UI layer: LteFddInterface (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class LteFddInterface : BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public global::BriroDor.MAC.Sequencer.AcpInterface Acp { get; set; }
        public global::BriroDor.MAC.Sequencer.LteCevmFddInterface Cevm { get; set; }
        public global::BriroDor.MAC.Sequencer.ObwInterface Obw { get; set; }
        public global::BriroDor.MAC.Sequencer.SemInterface Sem { get; set; }
    }
}
