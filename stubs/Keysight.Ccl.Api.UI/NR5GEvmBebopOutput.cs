// Stand-in for the host platform's command (SCPI) and UI layer: NR5GEvmBebopOutput (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class NR5GEvmBebopOutput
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
    }
}
