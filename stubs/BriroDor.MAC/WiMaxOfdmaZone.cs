// Stand-in for the host platform's measurement engines and signal processing: WiMaxOfdmaZone (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WiMaxOfdmaZone : System.Collections.Generic.List<Keysight.SA.Data.WiMaxOfdmaBurst>
    {
        public int GetMaxNumSubch() { return NumSubchannels; }
        public BriroDor.MAC.WiMaxVsaOFDMAAmcType AmcType { get; set; }
        public int LastSymInFrame { get; set; }
        public int MaxSymbolIndex { get; set; }
        public int MinSymbolIndex { get; set; }
        public int NumBursts { get; set; }
        public int NumSubchannels { get; set; }
        public int SymbolLength { get; set; }
        public int SymbolOffset { get; set; }
        public int SymbolsPerSlot { get; set; }
        public bool UseBands { get; set; }
        public Keysight.SA.Data.WiMaxVsaOFDMAWrapType WrapType { get; set; }
    }
}
