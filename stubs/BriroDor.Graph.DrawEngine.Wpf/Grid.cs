// Stand-in for the host platform's graphs and drawing engine: Grid (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    /// <summary>
    /// Holds grid appearance settings as plain properties; IsInGrid returns false for every point.
    /// </summary>
    public class Grid
    {
        public System.Windows.Media.Color BackColor { get; set; }
        public System.Windows.Media.Color BorderColor { get; set; }
        public float BorderLineWidth { get; set; }
        public BriroDor.Graph.DrawEngine.Wpf.TrcAppearanceType BorderStyle { get; set; }
        public System.Windows.Media.Color Color { get; set; }
        public System.Windows.Rect GridRectangle { get; set; }
        public bool IsVisible { get; set; }
        public float LineWidth { get; set; }
        public string[] Text { get; set; }
        public BriroDor.Graph.DrawEngine.Wpf.TrcGridType XLineType { get; set; }
        public short XTicks { get; set; }
        public BriroDor.Graph.DrawEngine.Wpf.TrcGridType YLineType { get; set; }
        public short YTicks { get; set; }
        public bool IsInGrid(System.Windows.Point point) { return default; }
    }
}
