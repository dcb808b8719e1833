// Stand-in for the host platform's measurement engines and signal processing: WiMaxOfdmaZone (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WiMaxOfdmaZone
    {
        public int GetMaxNumSubch() { return default; }
        public BriroDor.MAC.WiMaxVsaOFDMAAmcType AmcType { get; set; }
        public int Count { get; set; }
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
        private readonly System.Collections.Generic.Dictionary<int, Keysight.SA.Data.WiMaxOfdmaBurst> _items = new System.Collections.Generic.Dictionary<int, Keysight.SA.Data.WiMaxOfdmaBurst>();
        public Keysight.SA.Data.WiMaxOfdmaBurst this[int key] { get { _items.TryGetValue(key, out var v); return v; } set { _items[key] = value; } }
    }
}
