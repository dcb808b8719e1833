// Stand-in for the host platform's graphs and drawing engine: DrawTraceEventArgs (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public class DrawTraceEventArgs : System.EventArgs
    {
        public System.Drawing.Graphics Graphics { get; set; }
        public short Index { get; set; }
        public bool Printing { get; set; }
    }
}
