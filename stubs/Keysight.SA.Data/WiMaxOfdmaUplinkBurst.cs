// Stand-in for the host platform's data model: WiMaxOfdmaUplinkBurst (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WiMaxOfdmaUplinkBurst
    {
        public bool Active { get; set; }
        public global::Keysight.SA.Data.WiMaxVsaOFDMABurstAllocType AllocType { get; set; }
        public double BoostLevel { get; set; }
        public int ColorIndex { get; set; }
        public global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmt DataModFormat { get; set; }
        public global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmtWithCR DataModFormatWithCR { get; set; }
        public int Index { get; set; }
        public string Name { get; set; }
        public global::Keysight.SA.Data.WiMAXVSAOFDMAUplinkPilotPattern PilotPattern { get; set; }
        public global::Keysight.SA.Data.WiMaxVsaOFDMAUplinkBurstStcMode StcMode { get; set; }
        public int SubchInterval { get; set; }
        public int SubchOffset { get; set; }
        public int SymInterval { get; set; }
        public int SymOffset { get; set; }
        public global::Keysight.SA.Data.WiMaxVsaOFDMAUplinkBurstType UplinkBurstType { get; set; }
    }
}
