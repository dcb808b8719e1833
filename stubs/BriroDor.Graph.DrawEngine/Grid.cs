// Stand-in for the host platform's graphs and drawing engine: Grid (BriroDor.Graph.DrawEngine), the Windows Forms graph control's part.
using BriroDor.Graph.DrawEngine.Wpf;

namespace BriroDor.Graph.DrawEngine
{
    public class Grid
    {
        public System.Drawing.Color BackColor { get; set; }
        public System.Drawing.Color BorderColor { get; set; }
        public float BorderLineWidth { get; set; }
        public TallalorTrace.TrcAppearanceType BorderStyle { get; set; }
        public System.Drawing.Color Color { get; set; }
        public System.Drawing.Rectangle GridRectangle { get; set; }
        public bool IsVisible { get; set; }
        public bool Visible { get { return IsVisible; } set { IsVisible = value; } }
        public float LineWidth { get; set; }
        public string[] Text { get; set; }
        public TallalorTrace.TrcGridType XLineType { get; set; }
        public short XTicks { get; set; }
        public TallalorTrace.TrcGridType YLineType { get; set; }
        public short YTicks { get; set; }
        public bool IsInGrid(System.Drawing.Point point) { return default; }
    }
}
