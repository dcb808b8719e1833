// Stand-in for the host platform's graphs and drawing engine: TextTableCtl (BriroDor.Graph.DrawEngine.Wpf),
// a table of text items printed line by line.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public class TextTableCtl
    {
        private readonly System.Collections.Generic.List<string> _items = new System.Collections.Generic.List<string>();
        private readonly System.Collections.Generic.List<int> _lineOf = new System.Collections.Generic.List<int>();
        private bool _newLine = true;
        private int _line = -1;
        public int Count { get { return _items.Count; } }
        public void Clear() { _items.Clear(); _lineOf.Clear(); _newLine = true; _line = -1; }
        public int IdAt(int index) { return index >= 0 && index < _items.Count ? index : -1; }
        // Prints the text as the next item, on a new line when the last print ended one; returns its id.
        public int PrintLine(string text, bool newLine)
        {
            if (_newLine) _line++;
            _items.Add(text);
            _lineOf.Add(_line);
            _newLine = newLine;
            return _items.Count - 1;
        }
        public string TextAtId(int id) { return id >= 0 && id < _items.Count ? _items[id] : null; }
        public void SetTextAtId(int id, string text) { if (id >= 0 && id < _items.Count) _items[id] = text; }
        // Replaces the text of the whole line that holds the item: the item takes the text, the line's other items are emptied.
        public void SetLineTextAtId(int id, string text)
        {
            if (id < 0 || id >= _items.Count) return;
            for (int i = 0; i < _items.Count; i++) if (_lineOf[i] == _lineOf[id]) _items[i] = i == id ? text : string.Empty;
        }
        public System.Windows.Media.SolidColorBrush Background { get; set; }
        public double BorderWidth { get; set; }
        public short Column { get; set; }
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
        public System.Windows.Point ColumnRowAtId(int id) { return default; }
        public System.Windows.Point ColumnRowAtPix(System.Windows.Point pixel) { return default; }
        public int IdAtPix(System.Windows.Point pixel) { return default; }
        public System.Windows.Point PixAtColumnRow(System.Drawing.Point columnRow) { return default; }
        public void Redraw() { }
    }
}
