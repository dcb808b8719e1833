// Stand-in for the host platform's services: CustomOfdmBebopOutput (BriroDor.Application).
namespace BriroDor.Application
{
    public class CustomOfdmBebopOutput
    {
        public float[] FOfdmBurstInfoV { get; set; }
        public object FOfdmCpe { get; set; }
        public object FOfdmDataEvmV { get; set; }
        public object FOfdmEvmV { get; set; }
        public double FOfdmFreqError { get; set; }
        public object FOfdmIqGainImb { get; set; }
        public double[] FOfdmIqOffset { get; set; }
        public object FOfdmIqQuadError { get; set; }
        public object FOfdmIqTimeSkew { get; set; }
        public object FOfdmMeasV { get; set; }
        public object FOfdmPeakEvmV { get; set; }
        public object FOfdmPilotEvmV { get; set; }
        public object FOfdmPmblEvmV { get; set; }
        public object FOfdmReferenceV { get; set; }
        public double[] FOfdmSymClkError { get; set; }
        public double FOfdmSyncCorrection { get; set; }
        public string Users { get; set; }
    }
}
