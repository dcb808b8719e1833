// Stand-in for the host platform's graphs and drawing engine: Markers (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public class Markers
    {
        public int Active { get; set; }
        public System.Windows.Media.Color Color { get; set; }
        public int Count { get; set; }
        public bool IsAnnotVisible { get; set; }
        public bool IsBarConsolidate { get; set; }
        public bool IsKeyEnable { get; set; }
        public bool IsMouseEnable { get; set; }
        public float LineWidth { get; set; }
        private readonly System.Collections.Generic.Dictionary<int, BriroDor.Graph.DrawEngine.Marker> _items1 = new System.Collections.Generic.Dictionary<int, BriroDor.Graph.DrawEngine.Marker>();
        public BriroDor.Graph.DrawEngine.Marker this[int key] { get { BriroDor.Graph.DrawEngine.Marker v; return _items1.TryGetValue(key, out v) ? v : default(BriroDor.Graph.DrawEngine.Marker); } set { _items1[key] = value; } }
    }
}
