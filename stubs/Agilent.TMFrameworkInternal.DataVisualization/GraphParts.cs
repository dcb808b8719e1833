// Part of the stand-in for the host platform's graph controls (Agilent.TMFrameworkInternal.DataVisualization):
// the settings of a graph's axes, captions and boxes, kept as given.
using System.Drawing;

namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class GraphText
    {
        public string Format { get; set; }
        public int TicksPerLabel { get; set; }
        public string Units { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        public bool Vertical { get; set; }
        public ContentAlignment Position { get; set; }
        public Color ForeColor { get; set; }
        public Color Color { get; set; }
        public Font Font { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Line Border { get; set; }
    }

    public class GraphAxis
    {
        public GraphText Caption { get; } = new GraphText();
        public GraphText TickLabels { get; } = new GraphText();
        public Color Color { get; set; }
        public bool AutomaticScaling { get; set; }
        public CoordStyle CoordStyle { get; set; }
        public double MajorTickSpacing { get; set; }
    }
}
