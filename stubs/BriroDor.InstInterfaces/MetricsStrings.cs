// Stand-in for the host platform's data model: MetricsStrings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class MetricsStrings
    {
        public const string AcquisitionPoints = "AcquisitionPoints";
        public const string InputData = "InputData";
        public const string fofdmDetFftLen = "fofdmDetFftLen";
        public const string fofdmDetSubcarSpacing = "fofdmDetSubcarSpacing";
        public const string fofdmDoBurstSearch = "fofdmDoBurstSearch";
        public const string fofdmMirrorFreq = "fofdmMirrorFreq";
        public const string fofdmRadioAutoDet = "fofdmRadioAutoDet";
        public const string fofdmSmpFreq = "fofdmSmpFreq";
        public const string fofdmSyncCorr = "fofdmSyncCorr";
        public const string ofdm11acStdMode = "ofdm11acStdMode";
        public const string ofdm11axDetected11AXMode = "ofdm11axDetected11AXMode";
    }
}
