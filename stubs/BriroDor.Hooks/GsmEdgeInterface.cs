// Stand-in for the host platform's services: GsmEdgeInterface (BriroDor.Hooks).
namespace BriroDor.Hooks
{
    public class GsmEdgeInterface : global::BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public global::BriroDor.MAC.Sequencer.EdgeEvmInterface EdgeEvm { get; set; }
        public global::BriroDor.MAC.Sequencer.EdgeLoopbackBerInterface EdgeLBER { get; set; }
        public global::BriroDor.MAC.Sequencer.GsmLoopbackBerInterface LBER { get; set; }
        public global::BriroDor.MAC.Sequencer.GsmEdgeOrfsInterface Orfs { get; set; }
        public global::BriroDor.MAC.Sequencer.GsmPferInterface Pfer { get; set; }
        public global::BriroDor.MAC.Sequencer.GsmEdgePvtInterface Pvt { get; set; }
    }
}
