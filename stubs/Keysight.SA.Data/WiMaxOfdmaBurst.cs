// Stand-in for the host platform's data model: WiMaxOfdmaBurst (Keysight.SA.Data), one burst of a
// WiMAX OFDMA zone: its place in the zone (symbols and subchannels), modulation and boost.
namespace Keysight.SA.Data
{
    public class WiMaxOfdmaBurst
    {
        public bool Active { get; set; }
        public global::Keysight.SA.Data.WiMaxVsaOFDMABurstAllocType AllocType { get; set; }
        public double BoostLevel { get; set; }
        public int ColorIndex { get; set; }
        public global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmt DataModFormat { get; set; }
        public global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmtWithCR DataModFormatWithCR { get; set; }
        public global::Keysight.SA.Data.WiMaxVsaOFDMADownlinkBurstType DownlinkBurstType { get; set; }
        public int Index { get; set; }
        public string Name { get; set; }
        public global::Keysight.SA.Data.WiMaxOfdmaUplinkBurst[] NonNormalBurstList { get; set; }
        public global::BriroDor.MAC.WiMaxOfdmaZone Parent { get; set; }
        public int SubchInterval { get; set; }
        public int SubchOffset { get; set; }
        public int SymInterval { get; set; }
        public int SymOffset { get; set; }
        public global::Keysight.SA.Data.WiMaxVsaOFDMAUplinkBurstType UplinkBurstType { get; set; }
    }
}
