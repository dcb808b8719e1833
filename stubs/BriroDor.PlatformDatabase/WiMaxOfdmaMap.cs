// Stand-in for the host platform's services: WiMaxOfdmaMap (BriroDor.PlatformDatabase), the burst map: its frames in order.
namespace BriroDor.PlatformDatabase
{
    public class WiMaxOfdmaMap
    {
        private readonly System.Collections.Generic.List<global::BriroDor.MAC.WiMaxOfdmaFrame> _frames = new System.Collections.Generic.List<global::BriroDor.MAC.WiMaxOfdmaFrame>();
        public void Add(global::BriroDor.MAC.WiMaxOfdmaFrame frame) { _frames.Add(frame); }
        public void RemoveAt(int index) { _frames.RemoveAt(index); }
        public void Reset() { _frames.Clear(); }
        public int Count { get { return _frames.Count; } }
        public object Name { get; set; }
        public global::BriroDor.MAC.WiMaxOfdmaFrame this[int index] { get => _frames[index]; set { _frames[index] = value; } }
    }
}
