// Stand-in for the host platform's services: WiMaxOfdmaMap (BriroDor.PlatformDatabase), the burst map: its frames in order.
namespace BriroDor.PlatformDatabase
{
    public class WiMaxOfdmaMap
    {
        private readonly System.Collections.Generic.List<global::BriroDor.MAC.WiMaxOfdmaFrame> _frames = new System.Collections.Generic.List<global::BriroDor.MAC.WiMaxOfdmaFrame>();
        public void Add(global::BriroDor.MAC.WiMaxOfdmaFrame a0) { _frames.Add(a0); }
        public void RemoveAt(int a0) { _frames.RemoveAt(a0); }
        public void Reset() { _frames.Clear(); }
        public int Count { get { return _frames.Count; } }
        public object Name { get; set; }
        public global::BriroDor.MAC.WiMaxOfdmaFrame this[int a0] { get => _frames[a0]; set { _frames[a0] = value; } }
    }
}
