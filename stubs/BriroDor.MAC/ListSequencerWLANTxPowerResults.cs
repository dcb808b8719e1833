// Stand-in for the host platform's measurement engines and signal processing: ListSequencerWLANTxPowerResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerWLANTxPowerResults
    {
        public static object Average { get; set; }
        public static double BurstWidth { get; set; }
        public static object ListSequencerWLANTxPowerResults_AveragePower { get; set; }
        public static object Mask { get; set; }
        public static object Pass { get; set; }
        public static object PassFailOverall { get; set; }
        public static object PassFailPeakPsd { get; set; }
        public static object PassFailStatus { get; set; }
        public static object Peak { get; set; }
        public static double PeakPower { get; set; }
        public static object PeakPsd { get; set; }
        public static object Power { get; set; }
        public static BriroDor.MAC.TxPower TxPower { get; set; }
        public static object TxPowerOffsetDoneOK { get; set; }
    }
}
