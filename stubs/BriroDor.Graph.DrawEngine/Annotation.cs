// Stand-in for the host platform's graphs and drawing engine: Annotation (BriroDor.Graph.DrawEngine), the Windows Forms graph control's part.
using BriroDor.Graph.DrawEngine.Wpf;

namespace BriroDor.Graph.DrawEngine
{
    public class Annotation
    {
        public System.Drawing.Font Font { get; set; }
        public System.Drawing.Color BackColor { get; set; }
        public System.Drawing.Rectangle ClientRectangle { get; set; }
        public System.Drawing.Color Color { get; set; }
        public bool IsLinesTopAuto { get; set; }
        public BriroDor.Utils.Perimeter TextPerimeter { get; set; }
        public string Title { get; set; }
        public System.Drawing.Color XColor { get; set; }
        public TallalorTrace.TrcAnnotType XNumberType { get; set; }
        public string XTitle { get; set; }
        public bool XVisible { get; set; }
        public bool XYIsForeColor { get; set; }
        public System.Drawing.Color YColor { get; set; }
        public TallalorTrace.TrcAnnotType YNumberType { get; set; }
        public string YTitle { get; set; }
        public bool YVisible { get; set; }
    }
}
