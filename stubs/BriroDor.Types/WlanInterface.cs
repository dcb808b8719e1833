// Stand-in for the host platform's data model: WlanInterface (BriroDor.Types).
namespace BriroDor.Types
{
    public class WlanInterface : global::BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public global::BriroDor.MAC.Sequencer.SemInterface Sem { get; set; }
        public global::BriroDor.MAC.Sequencer.ObwInterface Obw { get; set; }
        public global::BriroDor.MAC.Sequencer.MeasInterfaceBase WlanEvm { get; set; }
        public global::BriroDor.MAC.Sequencer.MeasInterfaceBase EvmMimo { get; set; }
    }
}
