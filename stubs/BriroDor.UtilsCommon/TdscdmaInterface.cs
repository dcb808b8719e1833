// Stand-in for the host platform's services: TdscdmaInterface (BriroDor.UtilsCommon).
namespace BriroDor.UtilsCommon
{
    /// <summary>
    /// Each measurement interface is a plain property, null until assigned.
    /// </summary>
    public class TdscdmaInterface : global::BriroDor.MAC.Sequencer.ModeInterfaceBase
    {
        public global::BriroDor.MAC.Sequencer.AcpInterface Acp { get; set; }
        public global::BriroDor.MAC.Sequencer.EvmQInterface EvmQ { get; set; }
        public global::BriroDor.MAC.Sequencer.ObwInterface Obw { get; set; }
        public global::BriroDor.MAC.Sequencer.SemInterface Sem { get; set; }
        public global::BriroDor.MAC.Sequencer.TdscdmaCdpInterface TdscdmaCdp { get; set; }
        public global::BriroDor.MAC.Sequencer.TdscdmaEvmInterface TdscdmaEvm { get; set; }
        public global::BriroDor.MAC.Sequencer.TdscdmaLberInterface TdscdmaLber { get; set; }
        public global::BriroDor.MAC.Sequencer.TdscdmaPvtInterface TdscdmaPvt { get; set; }
    }
}
