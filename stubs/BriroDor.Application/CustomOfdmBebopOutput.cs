// Stand-in for the host platform's services: CustomOfdmBebopOutput (BriroDor.Application).
namespace BriroDor.Application
{
    /// <summary>
    /// Only settable properties, holding whatever results a caller assigns; nothing computes or
    /// checks them here.
    /// </summary>
    public class CustomOfdmBebopOutput
    {
        public float[] FOfdmBurstInfoV { get; set; }
        public float[] FOfdmCpe { get; set; }
        public float[] FOfdmDataEvmV { get; set; }
        public float[] FOfdmEvmV { get; set; }
        public double FOfdmFreqError { get; set; }
        public float[] FOfdmIqGainImb { get; set; }
        public double[] FOfdmIqOffset { get; set; }
        public float[] FOfdmIqQuadError { get; set; }
        public float[] FOfdmIqTimeSkew { get; set; }
        public float[] FOfdmMeasV { get; set; }
        public float[] FOfdmPeakEvmV { get; set; }
        public float[] FOfdmPilotEvmV { get; set; }
        public float[] FOfdmPmblEvmV { get; set; }
        public float[] FOfdmReferenceV { get; set; }
        public double[] FOfdmSymClkError { get; set; }
        public double FOfdmSyncCorrection { get; set; }
        public string Users { get; set; }
    }
}
