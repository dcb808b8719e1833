// Stand-in for the host platform's graphs and drawing engine: TextTable (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public class TextTable
    {
        public object BorderStyle { get; set; }
        public short Column { get; set; }
        public int Count { get; set; }
        public int DrawMutex { get; set; }
        public bool IsInvertColors { get; set; }
        public bool IsTextBorder { get; set; }
        public int Page { get; set; }
        public short Row { get; set; }
        public short TextRatio { get; set; }
        public void Clear() { }
        public System.Drawing.Point ColumnRowAtId(int p0) { return default; }
        public System.Drawing.Point ColumnRowAtPix(System.Drawing.Point p0) { return default; }
        public int IdAt(int p0) { return default; }
        public int IdAtPix(System.Drawing.Point p0) { return default; }
        public System.Drawing.Point PixAtColumnRow(System.Drawing.Point p0) { return default; }
        public int PrintLine(string p0, bool p1) { return default; }
        public void Redraw() { }
        public void SetLineTextAtId(int p0, string p1) { }
        public void SetTextAtId(int p0, string p1) { }
        public string TextAtId(int p0) { return default; }
    }
}
