// Stand-in for the host platform's measurement engines and signal processing: Cdma2kDemodCommon (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class Cdma2kDemodCommon
    {
        public enum DemodFlowModeType { EntireAnalysisInterval }
    }
}
