// Stand-in for the host platform's services: WiMaxOfdmaMap (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class WiMaxOfdmaMap
    {
        public void Add(global::BriroDor.MAC.WiMaxOfdmaFrame a0) { }
        public void RemoveAt(int a0) { }
        public void Reset() { }
        public int Count { get; set; }
        public object Name { get; set; }
        public global::BriroDor.MAC.WiMaxOfdmaFrame this[int a0] { get => default; set { } }
    }
}
