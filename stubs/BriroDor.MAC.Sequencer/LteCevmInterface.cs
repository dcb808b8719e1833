// Stand-in for the host platform's measurement engines and signal processing: LteCevmInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class LteCevmInterface : MeasInterfaceBase
    {
        public LteCevmBebopHandler BebopHandler { get; set; } = new LteCevmBebopHandler();
    }

    public class LteCevmBebopHandler
    {
        public int LteSyncMode { get; set; }
        public bool LteEnableSoftDemapper { get; set; }
        public int LteResamplingRate { get; set; }
        public int LteManualSyncIndex { get; set; }
        public double LteManualSyncFreqOffset { get; set; }
        public BriroDor.Types.ListSequencerLteChannelCondition LteChannelCondition { get; set; }
        public bool LteComputeMagPhaseErr { get; set; }
        public bool LteEnableExtSpecialDMRS { get; set; }
        public bool LteUseMcFilt { get; set; }
    }
}
