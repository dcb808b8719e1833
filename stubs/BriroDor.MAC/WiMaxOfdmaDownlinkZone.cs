// Stand-in for the host platform's measurement engines and signal processing: WiMaxOfdmaDownlinkZone (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WiMaxOfdmaDownlinkZone : WiMaxOfdmaZone
    {
        public void Preset(object profile) { }
        public void Update() { }
        public bool Active { get; set; }
        public BriroDor.MAC.WiMaxVsaOFDMAAmcType AmcType { get; set; }
        public bool DedicatedPilots { get; set; }
        public Keysight.SA.Data.WiMaxVsaOFDMAFftSize FftSize { get; set; }
        public bool IdCellCouple { get; set; }
        public int Index { get; set; }
        public int LastSymInFrame { get; set; }
        public string Name { get; set; }
        public int NumBursts { get; set; }
        public int NumSubchannels { get; set; }
        public int PermBase { get; set; }
        public int PrbsId { get; set; }
        public BriroDor.Vsa.Assets.WiMaxVsaOFDMADownlinkStcMatrix StcMatrix { get; set; }
        public BriroDor.Dsp.WiMaxVsaOFDMADownlinkStcType StcType { get; set; }
        public int SubchGroupBitMask { get; set; }
        public int SymbolLength { get; set; }
        public int SymbolOffset { get; set; }
        public int SymbolsPerSlot { get; set; }
        public bool UseAllSubchannels { get; set; }
        public Keysight.SA.Data.WiMaxVsaOFDMAWrapType WrapType { get; set; }
        public BriroDor.Graph.DrawEngine.WiMaxVsaOFDMADownlinkZoneType ZoneType { get; set; }
        public WiMaxOfdmaDownlinkZone() { }
        private readonly System.Collections.Generic.Dictionary<int, Keysight.SA.Data.WiMaxOfdmaDownlinkBurst> _items = new System.Collections.Generic.Dictionary<int, Keysight.SA.Data.WiMaxOfdmaDownlinkBurst>();
        public Keysight.SA.Data.WiMaxOfdmaDownlinkBurst this[int key] { get { _items.TryGetValue(key, out var v); return v; } set { _items[key] = value; } }
    }
}
