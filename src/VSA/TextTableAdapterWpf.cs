/*
 * Lets a WPF TextTableCtl be driven through the IDispTable interface, member for member like the
 * Windows Forms adapter. Colors arrive as a uint with red in the low byte and are stored on the
 * control as new SolidColorBrush objects or, for table text, as a Color; a brush that is not a
 * SolidColorBrush reads as black. Fonts go through the nested CFont, which converts between
 * IFontDisp point sizes and the control's device-independent pixels at a fixed 96 per inch.
 * Positions from the control come back as doubles and are truncated to int or short.
 */
using System;
using AgtVsaDisplayLib;
using BriroDor.Graph.DrawEngine;
using stdole;
using BriroDor.Graph.DrawEngine.Wpf;
using System.Windows.Media;

namespace BriroDor.Measurements.VSA {
  internal sealed class TextTableAdapterWpf : AgtVsaDisplayLib.IDispTable {

    /// <summary>
    /// Set once by the constructor; every member forwards to it.
    /// </summary>
    private TextTableCtl _tbl;
    /// <summary>
    /// Cached wrapper returned by the Font getter, created on its first read.
    /// </summary>
    private CFont _oFont;

    public TextTableAdapterWpf(TextTableCtl tbl) {
      _tbl = tbl;
    }

    private static uint UintFromRGB(byte r, byte g, byte b) {
      return (uint)r | ((uint)g << 8) | ((uint)b << 16);
    }

    /// <summary>
    /// Same byte extraction as the Windows Forms adapter; FromRgb makes the color fully opaque.
    /// </summary>
    public static System.Windows.Media.Color ColorFromRgb(uint rgbColor) {
      uint r = (rgbColor & UintFromRGB(0xff, 0, 0)) / UintFromRGB(1, 0, 0);
      uint g = (rgbColor & UintFromRGB(0, 0xff, 0)) / UintFromRGB(0, 1, 0);
      uint b = (rgbColor & UintFromRGB(0, 0, 0xff)) / UintFromRGB(0, 0, 1);
      return System.Windows.Media.Color.FromRgb((byte)r, (byte)g, (byte)b);
    }

    /// <summary>
    /// Only a brush of exactly SolidColorBrush type yields its color; null or any other brush, such
    /// as a gradient, reads as black, which RgbFromColor turns into 0.
    /// </summary>
    public static System.Windows.Media.Color ColorOf(Brush brush) {
      if (brush != null && brush.GetType() == typeof(System.Windows.Media.SolidColorBrush)) {
        System.Windows.Media.SolidColorBrush colorBrush = brush as System.Windows.Media.SolidColorBrush;
        return colorBrush.Color;
      }
      return System.Windows.Media.Colors.Black;
    }

    /// <summary>
    /// Drops alpha, so a half-transparent brush reads as its opaque color.
    /// </summary>
    public static uint RgbFromColor(System.Windows.Media.Color color) {
      return UintFromRGB(color.R, color.G, color.B);
    }

    /// <summary>
    /// Each write installs a new SolidColorBrush; TblBackColor writes the same Background, so the
    /// two share one value.
    /// </summary>
    public uint BackColor {
      // required
      get {
        return RgbFromColor(ColorOf(_tbl.Background));
      }
      set {
        _tbl.Background = new SolidColorBrush(ColorFromRgb(value));
      }
    }

    public uint BorderColor {
      // required
      // NOT in IDispTable, used in VsaLog::OnDoMaskDisplay
      // no border displayed for now
      // return background color
      // required
      get {
        // Mirrors the background and ignores writes.
        return BackColor;
      }
      set {
      }
    }

    public bool BorderVisible {
      // required
      get {
        return _tbl.IsTextBorder;
      }
      set {
        _tbl.IsTextBorder = value;
      }
    }

    /// <summary>
    /// Kept as a double on the control; reading truncates, so a width of 1.5 set elsewhere reads as
    /// 1.
    /// </summary>
    public int BorderWidth {
      // required
      set {
        _tbl.BorderWidth = (double)value;
      }
      get {
        return (int)_tbl.BorderWidth;
      }
    }

    public void Cls() {
      _tbl.Clear();
    }

    public short Column {
      // required
      get {
        return (short)_tbl.Column;
      }
      set {
        _tbl.Column = value;
      }
    }

    /// <summary>
    /// The control returns a fractional X, which the cast truncates; RowsToYPix truncates Y the
    /// same way.
    /// </summary>
    public int ColumnsToXPix(short nCols) {
      // required, method name changed
      return (int)_tbl.PixAtColumnRow(new System.Drawing.Point(nCols, 0)).X;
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
        return true;
      }
      set {
      }
    }

    /// <summary>
    /// Each read refreshes the one cached CFont from the control and returns that same object.
    /// Writes apply family, size, italic and weight directly to the control through SetFrom.
    /// </summary>
    public IFontDisp Font {
      // required
      get {
        if (_oFont == null)
          _oFont = new CFont(_tbl);
        else
          _oFont.FromControl(_tbl);
        return _oFont;
      }
      set {
        CFont.SetFrom(_tbl, value);
      }
    }

    /// <summary>
    /// Uses the Foreground brush, while TblForeColor uses the separate TextColor, so the two can
    /// differ.
    /// </summary>
    public uint ForeColor {
      // required
      get {
        return RgbFromColor(ColorOf(_tbl.Foreground));
      }
      set {
        _tbl.Foreground = new SolidColorBrush(ColorFromRgb(value));
      }
    }

    /// <summary>
    /// The control gives the column in X and the row in Y as doubles; both are truncated to short.
    /// </summary>
    public void GetRowColumn(int nId, out short pRow, out short pCol) {
      // required
      System.Windows.Point point = _tbl.ColumnRowAtId(nId);
      pRow = (short)point.Y;
      pCol = (short)point.X;
    }

    public int HWND {
      // required
      get {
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
      return _tbl.IdAtPix(new System.Windows.Point(xPix, yPix));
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
      return (int)_tbl.PixAtColumnRow(new System.Drawing.Point(0, nRows)).Y;
    }

    public bool TabStop {
      get { return true; }
      set { }
    }

    public uint TblBackColor {
      // required
      get {
        return RgbFromColor(ColorOf(_tbl.Background));
      }
      set {
        _tbl.Background = new SolidColorBrush(ColorFromRgb(value));
      }
    }

    /// <summary>
    /// Reads and writes TextColor directly as a Color, with no brush in between.
    /// </summary>
    public uint TblForeColor {
      // required
      get {
        return RgbFromColor(_tbl.TextColor);
      }
      set {
        _tbl.TextColor = ColorFromRgb(value);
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
    /// Samples the control at this x with y 0 and keeps the column; YPixToRow samples at x 0 and
    /// keeps the row.
    /// </summary>
    public short XPixToColumn(int xPix) {
      // required
      return (short)_tbl.ColumnRowAtPix(new System.Windows.Point(xPix, 0)).X;
    }

    public short YPixToRow(int yPix) {
      // required
      return (short)_tbl.ColumnRowAtPix(new System.Windows.Point(0, yPix)).Y;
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
    /// Routes through the Font setter, so SetFrom applies the font at once.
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
    /// Same value holder as the Windows Forms CFont, plus conversion to and from the font settings
    /// of a TextTableCtl.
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
      /// Style comes from the four flags, Weight does not change it, and size is passed as points.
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

      /// <summary>
      /// Points to device-independent pixels at 96 per inch: 12 pt becomes 16.
      /// </summary>
      public static double PntToPix(double value) {
        return value * 96.0 / 72.0;  // or Windows.Media.Display.DisplayPropertiesBase.DpiX
      }

      /// <summary>
      /// Inverse of PntToPix: 16 pixels become 12 pt.
      /// </summary>
      public static double PixToPnt(double value) {
        return value * 72.0 / 96.0;  // or Windows.Media.Display.DisplayPropertiesBase.DpiX
      }

      /// <summary>
      /// Applies name, size, italic and weight only; Underline, Strikethrough, Charset and Bold are
      /// not applied, so boldness must come through Weight, such as 700.
      /// </summary>
      public static void SetFrom(TextTableCtl control, IFontDisp oFont) {
        control.FontFamily = new System.Windows.Media.FontFamily(oFont.Name);
        control.FontSize = PntToPix((double)oFont.Size);
        control.FontStyle = oFont.Italic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
        control.FontWeight = System.Windows.FontWeight.FromOpenTypeWeight(oFont.Weight);
      }

      public CFont(System.Drawing.Font oFont) {
        FromFont(oFont);
      }

      public CFont(TextTableCtl control) {
        FromControl(control);
      }

      /// <summary>
      /// Overwrites every field. Charset, underline and strikethrough are always reset, Bold is
      /// true for weight 700 or more, and size is converted back to points, so a 16-pixel font
      /// reports 12.
      /// </summary>
      public void FromControl(TextTableCtl control) {
        _charset = 0;
        _underline = false;
        _italic = control.FontStyle == System.Windows.FontStyles.Italic;
        _strikethrough = false;
        _weight = (short)(control.FontWeight.ToOpenTypeWeight());
        _bold = _weight >= 700;
        _size = (decimal)PixToPnt(control.FontSize);
        _name = control.FontFamily.Source;
      }

      /// <summary>
      /// Weight ends up 700 for bold fonts and 400 otherwise, since Regular is zero; size is read
      /// in points.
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
        } else if ((oFont.Style & System.Drawing.FontStyle.Regular) == 0) {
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
