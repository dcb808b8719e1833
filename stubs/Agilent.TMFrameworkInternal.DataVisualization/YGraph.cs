// Stand-in for the host platform's graphs and drawing engine: YGraph (Agilent.TMFrameworkInternal.DataVisualization).
// It draws the values it is given as a line across its area, scaled to their range, in its first trace's colour.
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class YGraph : global::System.Windows.Forms.Control
    {
        public void AutoScaleXY() { }
        public void PlotAll() { }
        double[] _data;
        public void PlotDefaultTrace(double[] data) { _data = data; Invalidate(); }
        protected override void OnPaint(global::System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_data == null || _data.Length < 2 || (Traces.Count > 0 && !Traces[0].Visible)) return;
            double min = double.MaxValue, max = double.MinValue;
            foreach (var v in _data) { min = global::System.Math.Min(min, v); max = global::System.Math.Max(max, v); }
            if (max <= min) max = min + 1;
            var points = new global::System.Drawing.PointF[_data.Length];
            for (int i = 0; i < _data.Length; i++)
                points[i] = new global::System.Drawing.PointF((float)i * (Width - 1) / (_data.Length - 1), (float)((max - _data[i]) / (max - min) * (Height - 1)));
            var color = Traces.Count > 0 && Traces[0].Line != null ? Traces[0].Line.Color : ForeColor;
            using (var pen = new global::System.Drawing.Pen(color)) e.Graphics.DrawLines(pen, points);
        }
        public global::System.Collections.Generic.List<object> DefaultMarkers { get; } = new global::System.Collections.Generic.List<object>();
        public int MarginLeft { get; set; }
        public int MarginTop { get; set; }
        public GraphText MarkerDisplay { get; } = new GraphText();
        public GraphText PlotArea { get; } = new GraphText();
        public global::System.Drawing.Drawing2D.SmoothingMode SmoothingMode { get; set; }
        public GraphText Title { get; } = new GraphText();
        public GraphText TraceLegend { get; } = new GraphText();
        public global::System.Collections.Generic.List<YTrace> Traces { get; } = new global::System.Collections.Generic.List<YTrace>();
        public GraphAxis XAxis { get; } = new GraphAxis();
        public GraphAxis YAxis { get; } = new GraphAxis();
    }
}
