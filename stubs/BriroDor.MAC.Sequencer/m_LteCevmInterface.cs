// Stand-in for the host platform's measurement engines and signal processing: m_LteCevmInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class m_LteCevmInterface
    {
        public enum BebopHandler
        {
            LteResamplingRate,
            LteManualSyncIndex,
            LteManualSyncFreqOffset,
        }
    }
}
