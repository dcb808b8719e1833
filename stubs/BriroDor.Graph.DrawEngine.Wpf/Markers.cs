// Stand-in for the host platform's graphs and drawing engine: Markers (BriroDor.Graph.DrawEngine.Wpf),
// the graph's markers; the count sets how many it keeps.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public class Markers
    {
        public int Active { get; set; }
        public System.Windows.Media.Color Color { get; set; }
        public bool IsAnnotVisible { get; set; }
        public bool IsBarConsolidate { get; set; }
        public bool IsKeyEnable { get; set; }
        public bool IsMouseEnable { get; set; }
        public float LineWidth { get; set; }
        private readonly System.Collections.Generic.List<Marker> _markers = new System.Collections.Generic.List<Marker>();
        public int Count
        {
            get { return _markers.Count; }
            set
            {
                while (_markers.Count < value) _markers.Add(new Marker());
                if (_markers.Count > value) _markers.RemoveRange(value, _markers.Count - value);
            }
        }
        public Marker this[int index] { get { return _markers[index]; } }
    }
}
