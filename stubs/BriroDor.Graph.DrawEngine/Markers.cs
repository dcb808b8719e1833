// Stand-in for the host platform's graphs and drawing engine: Markers (BriroDor.Graph.DrawEngine), the Windows Forms graph control's part,
// the graph's markers; the count sets how many it keeps.
namespace BriroDor.Graph.DrawEngine
{
    public class Markers
    {
        public int Active { get; set; }
        public System.Drawing.Color Color { get; set; }
        public bool IsAnnotVisible { get; set; }
        public bool IsBarConsolidate { get; set; }
        public bool IsKeyEnable { get; set; }
        public bool IsMouseEnable { get; set; }
        public float LineWidth { get; set; }
        private readonly System.Collections.Generic.List<GraphMarker> _markers = new System.Collections.Generic.List<GraphMarker>();
        public int Count
        {
            get { return _markers.Count; }
            set
            {
                while (_markers.Count < value) _markers.Add(new GraphMarker());
                if (_markers.Count > value) _markers.RemoveRange(value, _markers.Count - value);
            }
        }
        public BriroDor.Graph.DrawEngine.Marker this[int index] { get { return _markers[index]; } }
    }
}
