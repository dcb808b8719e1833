// Stand-in for the host platform's measurement engines and signal processing: WiMaxOfdmaFrame (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WiMaxOfdmaFrame
    {
        public void Reset() { DLZ.Clear(); ULZ.Clear(); }
        public System.Collections.Generic.List<BriroDor.MAC.WiMaxOfdmaDownlinkZone> DLZ { get; set; } = new System.Collections.Generic.List<BriroDor.MAC.WiMaxOfdmaDownlinkZone>();
        public int DLZCount => DLZ.Count;
        public System.Collections.Generic.List<BriroDor.MAC.WiMaxOfdmaUplinkZone> ULZ { get; set; } = new System.Collections.Generic.List<BriroDor.MAC.WiMaxOfdmaUplinkZone>();
        public int ULZCount => ULZ.Count;
        public WiMaxOfdmaFrame() { }
    }
}
