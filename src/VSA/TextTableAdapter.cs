/*
 * Lets a Windows Forms TextTable, reached through casts to Control, be driven through the
 * IDispTable interface. Most members forward directly to the table. Colors travel as a uint with
 * red in the low byte, and fonts as an IFontDisp, for which the nested CFont holds plain values
 * converted to and from System.Drawing.Font. Some pairs of members share one table setting, and
 * members with no table counterpart return fixed values or ignore writes.
 */
using System;
using AgtVsaDisplayLib;
using BriroDor.Graph.DrawEngine;
using stdole;

namespace BriroDor.Measurements.VSA {
  internal sealed class TextTableAdapter : AgtVsaDisplayLib.IDispTable {

    /// <summary>
    /// Set once by the constructor; every member forwards to it.
    /// </summary>
    private TextTable _tbl;
    /// <summary>
    /// Cached wrapper reused by the Font getter, created on its first read.
    /// </summary>
    private CFont _oFont;

    public TextTableAdapter(TextTable tbl) {
      _tbl = tbl;
    }

    /// <summary>
    /// Packs as 0x00BBGGRR: red in bits 0-7, green 8-15, blue 16-23.
    /// </summary>
    private static uint UintFromRGB(byte r, byte g, byte b) {
      return (uint)r | ((uint)g << 8) | ((uint)b << 16);
    }

    /// <summary>
    /// Masks each byte and divides by its place value to shift it down: 0x00336699 gives red 0x99,
    /// green 0x66, blue 0x33. The top byte is ignored and the color is fully opaque.
    /// </summary>
    public static System.Drawing.Color ColorFromRgb(uint rgbColor) {
      uint r = (rgbColor & UintFromRGB(0xff, 0, 0)) / UintFromRGB(1, 0, 0);
      uint g = (rgbColor & UintFromRGB(0, 0xff, 0)) / UintFromRGB(0, 1, 0);
      uint b = (rgbColor & UintFromRGB(0, 0, 0xff)) / UintFromRGB(0, 0, 1);
      return System.Drawing.Color.FromArgb((int)r, (int)g, (int)b);
    }

    /// <summary>
    /// Inverse of ColorFromRgb; alpha is dropped.
    /// </summary>
    public static uint RgbFromColor(System.Drawing.Color color) {
      return UintFromRGB(color.R, color.G, color.B);
    }

    /// <summary>
    /// Uses the same Control.BackColor as TblBackColor, so setting either changes both.
    /// </summary>
    public uint BackColor {
      // required
      get {
        return RgbFromColor(((System.Windows.Forms.Control)_tbl).BackColor);
      }
      set {
        ((System.Windows.Forms.Control)_tbl).BackColor = ColorFromRgb(value);
      }
    }

    public uint BorderColor {
      // required
      // NOT in IDispTable, used in VsaLog::OnDoMaskDisplay
      // no border displayed for now
      // return background color
      // required
      get {
        // Reports the background color and ignores writes, so the border always matches the
        // background.
        return BackColor;
      }
      set {
      }
    }

    public bool BorderVisible {
      // required
      get {
        // BorderVisible and TextBorder both map to IsTextBorder.
        return _tbl.IsTextBorder;
      }
      set {
        _tbl.IsTextBorder = value;
      }
    }

    /// <summary>
    /// Only two states are kept: a positive width selects a flat border, zero or less selects none.
    /// Reading back gives the system 3D border width, not the value that was set.
    /// </summary>
    public int BorderWidth {
      get {
        if (_tbl.BorderStyle == TextBorderType.Flat)
          return System.Windows.Forms.SystemInformation.Border3DSize.Width;
        return 0;
      }
      // required
      set {
        _tbl.BorderStyle = value > 0 ? TextBorderType.Flat : TextBorderType.None;
      }
    }

    public void Cls() {
      _tbl.Clear();
    }

    public short Column {
      // required
      get {
        // Column and Row are narrowed to short for the interface.
        return (short)_tbl.Column;
      }
      set {
        _tbl.Column = value;
      }
    }

    /// <summary>
    /// Asks the table for the pixel at column nCols, row 0, and keeps only X; RowsToYPix does the
    /// same with column 0.
    /// </summary>
    public int ColumnsToXPix(short nCols) {
      // required, method name changed
      return _tbl.PixAtColumnRow(new System.Drawing.Point(nCols, 0)).X;
    }

    public int Count {
      // required
      get {
        return _tbl.Count;
      }
    }

    public int DrawMutex {
      // required
      get {
        return _tbl.DrawMutex;
      }
    }

    public void DrawToDC(int Hdc,
     int Left, int Top, int width, int Height) {
      // required
      throw new NotImplementedException();
    }

    public void DrawToDcEx(int Hdc, int iLeft, int iTop, int nWidth, int nHeight, double dSclFont) {
      // required, method name changed
      throw new NotImplementedException();
    }

    public bool Enabled {
      // required
      get {
        // Always reports enabled and ignores writes; TabStop behaves the same way.
        return true;
      }
      set {
      }
    }

    /// <summary>
    /// Each read refreshes the one cached CFont from the control's current font and returns it, so
    /// a caller holding an earlier reference sees it change. Writes build a new System.Drawing.Font
    /// from the given IFontDisp.
    /// </summary>
    public IFontDisp Font {
      // required
      get {
        if (_oFont == null)
          _oFont = new CFont(((System.Windows.Forms.Control)_tbl).Font);
        else
          _oFont.FromFont(((System.Windows.Forms.Control)_tbl).Font);
        return _oFont;
      }
      set {
        ((System.Windows.Forms.Control)_tbl).Font = CFont.CreateFrom(value);
      }
    }

    /// <summary>
    /// Uses the same Control.ForeColor as TblForeColor.
    /// </summary>
    public uint ForeColor {
      // required
      get {
        return RgbFromColor(((System.Windows.Forms.Control)_tbl).ForeColor);
      }
      set {
        ((System.Windows.Forms.Control)_tbl).ForeColor = ColorFromRgb(value);
      }
    }

    /// <summary>
    /// The table returns the column in X and the row in Y; both are narrowed to short.
    /// </summary>
    public void GetRowColumn(int nId, out short pRow, out short pCol) {
      // required
      System.Drawing.Point point = _tbl.ColumnRowAtId(nId);
      pRow = (short)point.Y;
      pCol = (short)point.X;
    }

    public int HWND {
      // required
      get {
        // No window handle is exposed; Window returns this same 0.
        return 0;
      }
    }

    public bool InvertColors {
      // CHANGED, method signature
      get {
        return _tbl.IsInvertColors;
      }
      set {
        _tbl.IsInvertColors = value;
      }
    }

    public IPictureDisp MouseIcon {
      get { throw new NotImplementedException(); }
      set { throw new NotImplementedException(); }
    }

    public int MousePointer {
      get { throw new NotImplementedException(); }
      set { throw new NotImplementedException(); }
    }

    public int Page {
      // required
      get {
        return _tbl.Page;
      }
      set {
        _tbl.Page = value;
      }
    }

    public int PixToId(int xPix, int yPix) {
      // required, method signature changed
      return _tbl.IdAtPix(new System.Drawing.Point(xPix, yPix));
    }

    public int PrintLine(string sText, bool bNewLine) {
      // required, method signature changed
      return _tbl.PrintLine(sText, bNewLine);
    }

    public void Refresh() {
      // required
      _tbl.Redraw();
    }

    public short Row {
      // required
      get {
        return (short)_tbl.Row;
      }
      set {
        _tbl.Row = value;
      }
    }

    public int RowsToYPix(short nRows) {
      // required, method name changed
      return _tbl.PixAtColumnRow(new System.Drawing.Point(0, nRows)).Y;
    }

    public bool TabStop {
      get { return true; }
      set { }
    }

    public uint TblBackColor {
      // required
      get {
        return RgbFromColor(((System.Windows.Forms.Control)_tbl).BackColor);
      }
      set {
        ((System.Windows.Forms.Control)_tbl).BackColor = ColorFromRgb(value);
      }
    }

    public uint TblForeColor {
      // required
      get {
        return RgbFromColor(((System.Windows.Forms.Control)_tbl).ForeColor);
      }
      set {
        ((System.Windows.Forms.Control)_tbl).ForeColor = ColorFromRgb(value);
      }
    }

    public bool TextBorder {
      // required
      get {
        return _tbl.IsTextBorder;
      }
      set {
        _tbl.IsTextBorder = value;
      }
    }

    public short TextRatio {
      // required
      get {
        return (short)_tbl.TextRatio;
      }
      set {
        _tbl.TextRatio = value;
      }
    }

    public int Window {
      // required
      get {
        return HWND;
      }
    }

    /// <summary>
    /// Samples the table at this x with y fixed at 0 and keeps the column; YPixToRow fixes x at 0
    /// and keeps the row.
    /// </summary>
    public short XPixToColumn(int xPix) {
      // required
      return (short)_tbl.ColumnRowAtPix(new System.Drawing.Point(xPix, 0)).X;
    }

    public short YPixToRow(int yPix) {
      // required
      return (short)_tbl.ColumnRowAtPix(new System.Drawing.Point(0, yPix)).Y;
    }

    public int get_ItemId(int inx) {
      // required, method signature changed
      return _tbl.IdAt(inx);
    }

    public string get_Text(int nId) {
      // required
      return _tbl.TextAtId(nId);
    }

    /// <summary>
    /// Routes through the Font setter, so the control's font is replaced at once.
    /// </summary>
    public void let_Font(IFontDisp ppFont) {
      // required
      this.Font = ppFont;
    }

    public void let_MouseIcon(IPictureDisp ppMouseIcon) {
      // required
      MouseIcon = ppMouseIcon;
    }

    public void set_LineText(int nId, string __p2) {
      // required, method signature changed
      _tbl.SetLineTextAtId(nId, __p2);
    }

    public void set_Text(int nId, string pVal) {
      // required, method signature changed
      _tbl.SetTextAtId(nId, pVal);
    }

    /// <summary>
    /// Keeps IFontDisp values in plain fields, filled from a System.Drawing.Font by FromFont and
    /// turned back into one by CreateFrom. Its setters only store values; nothing reaches a control
    /// until the object is passed to the adapter's Font setter.
    /// </summary>
    public class CFont : IFontDisp {

      // hack, no public access because of stdole.StandardOleMarshalObject
      private short _charset;
      private bool _underline;
      private bool _italic;
      private bool _strikethrough;
      private short _weight;
      private decimal _size;
      private string _name;
      private bool _bold;

      /// <summary>
      /// Style comes from the Underline, Italic, Strikethrough and Bold flags; Weight never changes
      /// it, since its branch adds Regular, which is zero. Size is passed as points, the default
      /// unit of this Font constructor.
      /// </summary>
      public static System.Drawing.Font CreateFrom(IFontDisp oFont) {
        System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;  // 0
        if (oFont.Underline) style |= System.Drawing.FontStyle.Underline;
        if (oFont.Italic) style |= System.Drawing.FontStyle.Italic;
        if (oFont.Strikethrough) style |= System.Drawing.FontStyle.Strikeout;
        if (oFont.Bold) {
          style |= System.Drawing.FontStyle.Bold;
        } else if (oFont.Weight >= 400) {
          // never Bold if (oFont.Weight < 700)
          style |= System.Drawing.FontStyle.Regular;
        }
        return new System.Drawing.Font(oFont.Name, (float)oFont.Size, style);
      }

      public CFont(System.Drawing.Font oFont) {
        FromFont(oFont);
      }

      /// <summary>
      /// Overwrites every field. Weight ends up 700 for bold fonts and 400 for all others, because
      /// Regular is zero and the masked test always yields zero. Size is read in points so it
      /// matches what CreateFrom expects.
      /// </summary>
      public void FromFont(System.Drawing.Font oFont) {
        this._charset = oFont.GdiCharSet;
        this._underline = (oFont.Style & System.Drawing.FontStyle.Underline) == System.Drawing.FontStyle.Underline;
        this._italic = (oFont.Style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic;
        this._strikethrough = (oFont.Style & System.Drawing.FontStyle.Strikeout) == System.Drawing.FontStyle.Strikeout;
        this._weight = 100;
        this._bold = false;
        if ((oFont.Style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold) {
          this._weight = 700;
          this._bold = true;
        } else  if ((oFont.Style & System.Drawing.FontStyle.Regular) == 0) {
          // false for oFont.Style == System.Drawing.FontStyle.Italic
          this._weight = 400;
        }
        this._size = (decimal)oFont.SizeInPoints;
        this._name = oFont.Name;
      }

      #region IFont Members

      public short Charset {
        get {
          return this._charset;
        }
        set {
          this._charset = value;
        }
      }

      public bool Underline {
        get {
          return this._underline;
        }
        set {
          this._underline = value;
        }
      }

      public bool Italic {
        get {
          return this._italic;
        }
        set {
          this._italic = value;
        }
      }

      public bool Strikethrough {
        get {
          return this._strikethrough;
        }
        set {
          this._strikethrough = value;
        }
      }

      public short Weight {
        get {
          return this._weight;
        }
        set {
          this._weight = value;
        }
      }

      public decimal Size {
        get {
          return this._size;
        }
        set {
          this._size = value;
        }
      }

      public string Name {
        get {
          return this._name;
        }
        set {
          this._name = value;
        }
      }

      public bool Bold {
        get {
          return this._bold;
        }
        set {
          this._bold = value;
        }
      }

      #endregion
    }
  }
}
