// Stand-in for the host platform's measurement engines and signal processing: WiMaxOfdmaUplinkZone (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WiMaxOfdmaUplinkZone : WiMaxOfdmaZone
    {
        public void Preset(object profile) { }
        public void Update() { }
        public bool Active { get; set; }
        public BriroDor.MAC.WiMaxVsaOFDMAAmcType AmcType { get; set; }
        public Keysight.SA.Data.WiMaxVsaOFDMAFftSize FftSize { get; set; }
        public int Gap { get; set; }
        public int Index { get; set; }
        public int LastSymInFrame { get; set; }
        public string Name { get; set; }
        public int NumBursts { get; set; }
        public int NumSubchannels { get; set; }
        public int PermBase { get; set; }
        public int SymbolLength { get; set; }
        public int SymbolOffset { get; set; }
        public int SymbolsPerSlot { get; set; }
        public bool UseSubchRotation { get; set; }
        public Keysight.SA.Data.WiMaxVsaOFDMAWrapType WrapType { get; set; }
        public Keysight.SA.Data.WiMaxVsaOFDMAUplinkZoneType ZoneType { get; set; }
        public WiMaxOfdmaUplinkZone() { }
        private readonly System.Collections.Generic.Dictionary<int, Keysight.SA.Data.WiMaxOfdmaUplinkBurst> _items = new System.Collections.Generic.Dictionary<int, Keysight.SA.Data.WiMaxOfdmaUplinkBurst>();
        public Keysight.SA.Data.WiMaxOfdmaUplinkBurst this[int key] { get { _items.TryGetValue(key, out var v); return v; } set { _items[key] = value; } }
    }
}
