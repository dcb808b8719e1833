// Stand-in for the host platform's services: DrawTraceEventArgs (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class DrawTraceEventArgs : System.EventArgs
    {
        public System.Drawing.Font Font { get; set; }
        public global::System.Drawing.Graphics Graphics { get; set; }
        public short Index { get; set; }
        public bool Printing { get; set; }
    }
}
