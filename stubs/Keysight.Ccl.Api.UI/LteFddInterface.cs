// Stand-in for the host platform's command (SCPI) and UI layer: LteFddInterface (Keysight.Ccl.Api.UI). The list
// sequencer engine's LTE mode interface: it holds one interface a measurement, which the leased LTE measurements set up.
namespace Keysight.Ccl.Api.UI
{
    public class LteFddInterface : BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public global::BriroDor.MAC.Sequencer.AcpInterface Acp { get; set; } = new global::BriroDor.MAC.Sequencer.AcpInterface();
        public global::BriroDor.MAC.Sequencer.LteCevmFddInterface Cevm { get; set; } = new global::BriroDor.MAC.Sequencer.LteCevmFddInterface();
        public global::BriroDor.MAC.Sequencer.ObwInterface Obw { get; set; } = new global::BriroDor.MAC.Sequencer.ObwInterface();
        public global::BriroDor.MAC.Sequencer.SemInterface Sem { get; set; } = new global::BriroDor.MAC.Sequencer.SemInterface();
    }
}
