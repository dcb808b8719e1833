// Stand-in for the host platform's measurement engines and signal processing: WiMaxOfdmaFrame (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WiMaxOfdmaFrame
    {
        public void Reset() { }
        public BriroDor.MAC.WiMaxOfdmaDownlinkZone[] DLZ { get; set; }
        public int DLZCount { get; set; }
        public BriroDor.MAC.WiMaxOfdmaUplinkZone[] ULZ { get; set; }
        public int ULZCount { get; set; }
        public WiMaxOfdmaFrame() { }
    }
}
