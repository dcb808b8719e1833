// Stand-in for the host platform's graphs and drawing engine: TextTableCtl (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public class TextTableCtl
    {
        public System.Windows.Media.SolidColorBrush Background { get; set; }
        public double BorderWidth { get; set; }
        public short Column { get; set; }
        public int Count { get; set; }
        public int DrawMutex { get; set; }
        public System.Windows.Media.FontFamily FontFamily { get; set; }
        public double FontSize { get; set; }
        public System.Windows.FontStyle FontStyle { get; set; }
        public System.Windows.FontWeight FontWeight { get; set; }
        public System.Windows.Media.SolidColorBrush Foreground { get; set; }
        public bool IsInvertColors { get; set; }
        public bool IsTextBorder { get; set; }
        public int Page { get; set; }
        public short Row { get; set; }
        public System.Windows.Media.Color TextColor { get; set; }
        public short TextRatio { get; set; }
        public void Clear() { }
        public System.Windows.Point ColumnRowAtId(int p0) { return default; }
        public System.Windows.Point ColumnRowAtPix(System.Windows.Point p0) { return default; }
        public int IdAt(int p0) { return default; }
        public int IdAtPix(System.Windows.Point p0) { return default; }
        public System.Windows.Point PixAtColumnRow(System.Drawing.Point p0) { return default; }
        public int PrintLine(string p0, bool p1) { return default; }
        public void Redraw() { }
        public void SetLineTextAtId(int p0, string p1) { }
        public void SetTextAtId(int p0, string p1) { }
        public string TextAtId(int p0) { return default; }
    }
}
