// Stand-in for the host platform's services: MacMeas (BriroDor.Application).
// The WLAN list sequencer's measurement bits, as the sequence's measurement types name them.
namespace BriroDor.Application
{
    public class MacMeas
    {
        public static int IEEE80211XG { get; set; } = (int)BriroDor.Types.ListSequencerMeasBitMap.TxPower;
        public static int WLANCombinedSEM { get; set; } = (int)BriroDor.Types.ListSequencerMeasBitMap.SEM;
        public static int WLANEVM { get; set; } = (int)BriroDor.Types.ListSequencerMeasBitMap.Evm;
    }
}
