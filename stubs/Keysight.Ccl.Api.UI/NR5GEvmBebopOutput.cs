// Stand-in for the host platform's command (SCPI) and UI layer: NR5GEvmBebopOutput (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class NR5GEvmBebopOutput
    {
        public object FOfdmBurstInfoV { get; set; }
        public object FOfdmCpe { get; set; }
        public object FOfdmDataEvmV { get; set; }
        public object FOfdmEvmV { get; set; }
        public object FOfdmFreqError { get; set; }
        public object FOfdmIqGainImb { get; set; }
        public object FOfdmIqOffset { get; set; }
        public object FOfdmIqQuadError { get; set; }
        public object FOfdmIqTimeSkew { get; set; }
        public object FOfdmMeasV { get; set; }
        public object FOfdmPeakEvmV { get; set; }
        public object FOfdmPilotEvmV { get; set; }
        public object FOfdmPmblEvmV { get; set; }
        public object FOfdmReferenceV { get; set; }
        public object FOfdmSymClkError { get; set; }
        public object FOfdmSyncCorrection { get; set; }
    }
}
