/*
 * Wraps a DrawEngineCtl graph control behind the trace interfaces (ITraceThread, TraceThread and
 * their Data, Draw, Grid, Scale and other members), so measurement code written against those
 * interfaces can drive this control. The constructor builds one nested wrapper per area; each
 * wrapper takes the matching sub-object from the control once and forwards gets and sets to it. On
 * the way it converts between interface types (packed RGB integers, short or int arrays,
 * CRLF-joined strings, VARIANT-typed arrays, IFontDisp) and the control's types (Color arrays,
 * string arrays, System.Drawing.Font). Callbacks flow the other way: assigning IfcTraceDraw
 * subscribes the adapter to the control's draw events and forwards each one with a GDI device
 * context, and assigning IfcDataScan installs a CDataScan that the control queries for scan data.
 * Features the control lacks are members that return 0, false or a fixed enum and ignore sets.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

using BriroDor.Graph.DrawEngine;
using BriroDor.Utils;
using stdole;
using GraphDrawType = TallalorTrace.TrcGraphType;
using static TallalorTrace.IDataScanExtensions;

namespace BriroDor.Measurements.VSA
{
    //-----------------------------------
    // DrawEngineAdapter

    public class DrawEngineAdapter : VsaMeasInterfaceBase, TallalorTrace.ITraceThread, TallalorTrace.TraceThread
    {
        /// <summary>
        /// The one control that every wrapper below reads from and writes to; it is set once in the
        /// constructor and never replaced.
        /// </summary>
        private DrawEngineCtl _oTrc;
        private CMap _oMap;
        private CData _oData;
        private CDraw _oDraw;
        private CGrid _oGrid;
        private CAnnotation _oAnnot;
        private CMarkers _oMarkers;
        private CScale _oScale;
        /// <summary>
        /// Created only while a client IDataScan is assigned through IfcDataScan, and null
        /// otherwise; holding it lets the setter dispose it, which detaches it from the control.
        /// </summary>
        private CDataScan _oDataScan;

        /// <summary>
        /// The client draw callbacks. The property setter keeps these two fields and the control's
        /// event subscriptions in step: the first is non-null exactly while the five base draw
        /// events are hooked, and the second exactly while the two indexed marker events are
        /// hooked.
        /// </summary>
        private TallalorTrace.ITraceDraw _oIfcTraceDraw;
        private TallalorTrace.ITraceDraw2 _oIfcTraceDraw2;
        /// <summary>
        /// Kept so the IfcDataScan getter can return what the client assigned; the control itself
        /// sees the CDataScan wrapper instead.
        /// </summary>
        private TallalorTrace.IDataScan _oIfcDataScan;

        /// <summary>
        /// Interface-level view of the layered control; the DrawEngineCtl link itself is stored in
        /// _oTrc.CtlBelow, and the getter drops this cache once the control reports no link.
        /// </summary>
        private TallalorTrace.TraceThread _oCtlBelow;
        /// <summary>
        /// Same caching scheme as _oCtlBelow, for the marker link stored in _oTrc.MarkerLink.
        /// </summary>
        private TallalorTrace.IMarkerLink _oMarkerLink;

        /// <summary>
        /// Both constructors do the same work and differ only in the measurement type they take;
        /// the measurement supplies only its ScpiName to the base class. The wrappers fetch the
        /// control's sub-objects at this point, so the control must already have its CData, CDraw,
        /// CGrid and other parts in place.
        /// </summary>
        public DrawEngineAdapter(DrawEngineCtl oTrc, IVsaMeasurementBase oMeas)
            : base(oMeas.ScpiName)
        {
            _oTrc = oTrc;

            _oMap = new CMap(_oTrc);
            _oData = new CData(_oTrc);
            _oDraw = new CDraw(_oTrc);
            _oGrid = new CGrid(_oTrc);
            _oAnnot = new CAnnotation(_oTrc);
            _oMarkers = new CMarkers(_oTrc);
            _oScale = new CScale(_oTrc);
        }

        /// <summary>
        /// Same body as the other overload, for measurements of type VsaMeasurementBaseEx; a change
        /// to one constructor likely needs the same change in the other.
        /// </summary>
        public DrawEngineAdapter(DrawEngineCtl oTrc, VsaMeasurementBaseEx oMeas)
            : base(oMeas.ScpiName)
        {
            _oTrc = oTrc;

            _oMap = new CMap(_oTrc);
            _oData = new CData(_oTrc);
            _oDraw = new CDraw(_oTrc);
            _oGrid = new CGrid(_oTrc);
            _oAnnot = new CAnnotation(_oTrc);
            _oMarkers = new CMarkers(_oTrc);
            _oScale = new CScale(_oTrc);
        }

        /// <summary>
        /// Normalises a loosely typed value into the control's array type: a value of another type,
        /// a null, and an empty array all become null. For example, setting SymStateArr to an empty
        /// float[] therefore clears the control's data rather than storing a zero-length array.
        /// </summary>
        public static float[] ToFloatArray(object value)
        {
            float[] a = value as float[];
            if (a == null || a.Length == 0)
                return null;
            return a;
        }

        /// <summary>
        /// Same rule as ToFloatArray for short[]: a wrong type or zero length yields null.
        /// </summary>
        public static short[] ToShortArray(object value)
        {
            short[] a = value as short[];
            if (a == null || a.Length == 0)
                return null;
            return a;
        }

        /// <summary>
        /// Same rule for int[]; callers such as the colour and region setters rely on it, so an
        /// empty array clears the control property.
        /// </summary>
        public static int[] ToIntArray(object value)
        {
            int[] a = value as int[];
            if (a == null || a.Length == 0)
                return null;
            return a;
        }


        public DrawEngineCtl Control
        {
            get { return _oTrc; }
        }

        public TallalorTrace.Data Data
        {
            get { return _oData; }
        }

        public TallalorTrace.Markers Markers
        {
            get { return _oMarkers; }
        }

        public void CtlBelowClear()
        {
            _oTrc.CtlBelowClear();
        }

        public TallalorTrace.ScaleInfo ScaleInfo
        {
            get { return _oScale.Info; }
        }

        public bool IsWindowVisible
        {
            get { return _oTrc.Visible; }
        }

        /// <summary>
        /// The control has no enable switch here: the getter returns true and the setter discards
        /// the value.
        /// </summary>
        public bool IsEnabled
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Every adapter reports instance 0.
        /// </summary>
        public int ModuleInstance
        {
            get { return 0; }
        }

        /// <summary>
        /// Exposes the control's drawing lock value; the debug checks further down report a missing
        /// DrawMutex when two threads draw on one graphics.
        /// </summary>
        public int DrawMutex
        {
            get { return _oTrc.DrawMutex; }
        }


        public string DebugName
        {
            get { return _oTrc.DebugName; }
            set { _oTrc.DebugName = value; }
        }


        /// <summary>
        /// Read-only view of the second-level draw callbacks; it is set only as a side effect of
        /// assigning IfcTraceDraw, when the assigned object also implements ITraceDraw2.
        /// </summary>
        public TallalorTrace.ITraceDraw2 IfcTraceDraw2
        {
            get
            {
                return _oIfcTraceDraw2;
            }
        }

        /// <summary>
        /// Assigning a callback object rewires the control's draw events. Old handlers are removed
        /// first so that reassigning the same or another object never leaves a handler hooked
        /// twice. Removing a delegate that was never added is a no-op for .NET events, so the null
        /// checks only skip needless work. Assigning null unhooks everything.
        /// </summary>
        public TallalorTrace.ITraceDraw IfcTraceDraw
        {
            get { return _oIfcTraceDraw; }
            set
            {
                // Each removal builds a new delegate for the same instance method; delegates with
                // the same target and method compare equal, so the -= removes the one added
                // earlier.
                if (_oIfcTraceDraw != null)
                {
                    _oTrc.DrawAfterBackground -= new DrawAfterBackgroundEventHandler(_oTrc_DrawAfterBackground);
                    _oTrc.DrawBeforeBackground -= new DrawBeforeBackgroundEventHandler(_oTrc_DrawBeforeBackground);
                    _oTrc.DrawBeforeMarker -= new DrawBeforeMarkerEventHandler(_oTrc_DrawBeforeMarker);
                    _oTrc.DrawAfterMarker -= new DrawAfterMarkerEventHandler(_oTrc_DrawAfterMarker);
                    _oTrc.DrawAfterData -= new DrawAfterDataEventHandler(_oTrc_DrawAfterData);
                }
                if (_oIfcTraceDraw2 != null)
                {
                    _oTrc.DrawAfterMarkerInx -= new DrawAfterMarkerInxEventHandler(_oTrc_DrawAfterMarkerInx);
                    _oTrc.DrawBeforeMarkerInx -= new DrawBeforeMarkerInxEventHandler(_oTrc_DrawBeforeMarkerInx);
                }

                // The field is replaced between the unhook and rehook steps so that the handlers,
                // which test this field, see the new object as soon as they are subscribed.
                _oIfcTraceDraw = value;
                if (_oIfcTraceDraw != null)
                {
                    _oTrc.DrawAfterBackground += new DrawAfterBackgroundEventHandler(_oTrc_DrawAfterBackground);
                    _oTrc.DrawBeforeBackground += new DrawBeforeBackgroundEventHandler(_oTrc_DrawBeforeBackground);
                    _oTrc.DrawBeforeMarker += new DrawBeforeMarkerEventHandler(_oTrc_DrawBeforeMarker);
                    _oTrc.DrawAfterMarker += new DrawAfterMarkerEventHandler(_oTrc_DrawAfterMarker);
                    _oTrc.DrawAfterData += new DrawAfterDataEventHandler(_oTrc_DrawAfterData);
                }

                // A single assignment can carry both interfaces; a callback that implements only
                // ITraceDraw leaves the indexed marker events unhooked.
                _oIfcTraceDraw2 = value as TallalorTrace.ITraceDraw2;

                if (_oIfcTraceDraw2 != null)
                {
                    _oTrc.DrawAfterMarkerInx += new DrawAfterMarkerInxEventHandler(_oTrc_DrawAfterMarkerInx);
                    _oTrc.DrawBeforeMarkerInx += new DrawBeforeMarkerInxEventHandler(_oTrc_DrawBeforeMarkerInx);
                }
            }
        }

        /// <summary>
        /// The control counts as the top window when no other control is layered above it.
        /// </summary>
        public bool IsTopWindow
        {
            get { return _oTrc.TraceAbove == null; }
        }

        public TallalorTrace.Scale Scale
        {
            get { return _oScale; }
        }

        /// <summary>
        /// Swapping the scan source disposes the previous CDataScan before the new one is created;
        /// its Dispose clears the control's DataScan. The new CDataScan registers itself with the
        /// control in its constructor, so no further call is needed here.
        /// </summary>
        public TallalorTrace.IDataScan IfcDataScan
        {
            get { return _oIfcDataScan; }
            set
            {
                // Disposal is keyed on the previous interface value, so the first assignment (no
                // previous value) skips it.
                if (_oIfcDataScan != null)
                {
                    if (_oDataScan != null)
                        _oDataScan.Dispose();
                    _oDataScan = null;
                }

                _oIfcDataScan = value;

                if (_oIfcDataScan != null)
                {
                    _oDataScan = new CDataScan(_oTrc, _oIfcDataScan);
                }
            }
        }

        public bool IsRefreshOnChanged
        {
            get { return _oTrc.IsRefreshOnChanged; }
            set { _oTrc.IsRefreshOnChanged = value; }
        }

        /// <summary>
        /// Layers another adapter under this one. Only a DrawEngineAdapter can be linked, because
        /// the control needs its DrawEngineCtl; any other TraceThread, or null, clears both the
        /// cache and the control link.
        /// </summary>
        public TallalorTrace.TraceThread CtlBelow
        {
            get
            {
                // The control can lose its link on its own; clearing the cache here keeps the
                // getter from returning a layer the control no longer uses.
                if (_oTrc.CtlBelow==null)
                    _oCtlBelow = null;
                return _oCtlBelow;
            }
            set
            {
                _oCtlBelow = value;
                // The value is stored before the type check, so a non-adapter is written to the
                // field and then reset to null on the next lines.
                DrawEngineAdapter da = value as DrawEngineAdapter;
                if (da == null)
                {
                    _oCtlBelow = null;
                    _oTrc.CtlBelow = null;
                    return;
                }
                _oTrc.CtlBelow = da.Control;
            }
        }

        public bool IsTopWindowVisible
        {
            get { return _oTrc.IsTopWindowVisible; }
        }

        /// <summary>
        /// Same rules as CtlBelow: only another DrawEngineAdapter can be linked, and the getter
        /// reports null once the control's own MarkerLink is gone.
        /// </summary>
        public TallalorTrace.IMarkerLink IfcMarkerLink
        {
            get
            {
                if (_oTrc.MarkerLink == null)
                    _oMarkerLink = null;
                return _oMarkerLink;
            }
            set
            {
                _oMarkerLink = value;
                DrawEngineAdapter da = value as DrawEngineAdapter;
                if (da == null)
                {
                    _oMarkerLink = null;
                    _oTrc.MarkerLink = null;
                    return;
                }
                _oTrc.MarkerLink = da.Control;
            }
        }


        public TallalorTrace.Annotation Annotation
        {
            get { return _oAnnot; }
        }

        /// <summary>
        /// Returns the control's window handle narrowed to a 32-bit integer for interface callers
        /// that expect an int handle.
        /// </summary>
        public int HWND
        {
            get { return _oTrc.Handle.ToInt32(); }
        }

        public TallalorTrace.Map Map
        {
            get { return _oMap; }
        }

        public void Refresh(TallalorTrace.TrcRefreshType eRefresh)
        {
            _oTrc.Refresh(eRefresh);
        }

        public TallalorTrace.ScaleConvert ScaleConvert
        {
            get { return _oScale.Convert; }
        }

        public bool IsChanged
        {
            get { return _oTrc.IsChanged; }
            set { _oTrc.IsChanged = value; }
        }

        public void RefreshIfChanged()
        {
            _oTrc.RefreshIfChanged();
        }

        public int DebugMode
        {
            get { return _oTrc.DebugMask; }
            set { _oTrc.DebugMask = value; }
        }

        public TallalorTrace.Grid Grid
        {
            get { return _oGrid; }
        }

        public TallalorTrace.Draw Draw
        {
            get { return _oDraw; }
        }

        /// <summary>
        /// Returns the previous setting, so a caller can switch refresh-on-change off for a batch
        /// of updates and then restore what was there before.
        /// </summary>
        public bool SetRefreshOnChanged(bool bRefresh)
        {
            bool bOldRefresh = _oTrc.IsRefreshOnChanged;
            _oTrc.IsRefreshOnChanged = bRefresh;
            return bOldRefresh;
        }

        /// <summary>
        /// Scrolling is not supported by the control: all six scroll properties read 0 and ignore
        /// writes, and ScrollRefresh does nothing.
        /// </summary>
        public int ScrollCountX
        {
            get { return 0; }
            set { }
        }

        public int ScrollPageX
        {
            get { return 0; }
            set { }
        }

        public int ScrollPosX
        {
            get { return 0; }
            set { }
        }

        public int ScrollCountY
        {
            get { return 0; }
            set { }
        }

        public int ScrollPageY
        {
            get { return 0; }
            set { }
        }

        public int ScrollPosY
        {
            get { return 0; }
            set { }
        }

        public void ScrollRefresh() { }

        #region PS support stuff
        /// <summary>
        /// Converts a double array to the array type a caller asks for by VARTYPE code: VT_VARIANT
        /// yields boxed doubles, VT_R4 yields floats, and VT_R8 returns the same array rather than
        /// a copy. Any other code, and null input, returns null.
        /// </summary>
        public static Array ArrayAs(double[] data, short vtType)
        {
            if (data == null)
                return null;
            switch ((System.Runtime.InteropServices.VarEnum)vtType)
            {
                case System.Runtime.InteropServices.VarEnum.VT_VARIANT:
                    object[] oData = new object[data.Length];
                    for (int i = 0; i < data.Length; i++)
                    {
                        oData[i] = data[i];
                    }
                    return oData;
                case System.Runtime.InteropServices.VarEnum.VT_R4:
                    float[] fData = new float[data.Length];
                    for (int i = 0; i < data.Length; i++)
                    {
                        // Narrowing to float rounds to about seven significant digits, so
                        // 1.000000001 comes back as 1.0.
                        fData[i] = (float)(data[i]);
                    }
                    return fData;
                // The caller receives the source array itself; writing into the result changes the
                // data it came from.
                case System.Runtime.InteropServices.VarEnum.VT_R8:
                    return data;
            }
            return null;
        }

        /// <summary>
        /// Colour variant of ArrayAs: each Color is first packed by RgbFromColor into 0x00BBGGRR
        /// and then stored as the requested number type. Packed values never exceed 0xFFFFFF
        /// (16777215), which float represents exactly, so even the VT_R4 result holds exact
        /// colours. Unlike the double overload this one also accepts VT_I4.
        /// </summary>
        public static Array ArrayAs(Color[] data, short vtType)
        {
            if (data == null)
                return null;
            switch ((System.Runtime.InteropServices.VarEnum)vtType)
            {
                case System.Runtime.InteropServices.VarEnum.VT_VARIANT:
                    object[] oData = new object[data.Length];
                    for (int i = 0; i < data.Length; i++)
                    {
                        // The double cast makes each VARIANT entry a boxed double, which is the
                        // form ArrayToColors expects when it reads object arrays back.
                        oData[i] = (double)(int)(RgbFromColor(data[i]));
                    }
                    return oData;
                case System.Runtime.InteropServices.VarEnum.VT_R4:
                    float[] fData = new float[data.Length];
                    for (int i = 0; i < data.Length; i++)
                    {
                        fData[i] = (int)(RgbFromColor(data[i]));
                    }
                    return fData;
                case System.Runtime.InteropServices.VarEnum.VT_R8:
                    double[] dData = new double[data.Length];
                    for (int i = 0; i < data.Length; i++)
                    {
                        dData[i] = (int)(RgbFromColor(data[i]));
                    }
                    return dData;
                case System.Runtime.InteropServices.VarEnum.VT_I4:
                    int[] iData = new int[data.Length];
                    for (int i = 0; i < data.Length; i++)
                    {
                        iData[i] = (int)(RgbFromColor(data[i]));
                    }
                    return iData;
            }
            return null;
        }

        /// <summary>
        /// Inverse of ArrayAs for colours: accepts double, float, int or object arrays of packed
        /// RGB values and returns Colors. Floating values are rounded first, so 255.4 becomes 255,
        /// pure red. Any other array type gives null.
        /// </summary>
        public static Color[] ArrayToColors(Array vData)
        {
            if (vData == null)
                return null;
            Color[] colors = new Color[vData.Length];
            if (vData.GetType() == typeof(double[]))
            {
                double[] arrD = vData as double[];
                for (int i = 0; i < arrD.Length; i++)
                    colors[i] = ColorFromRgb((int)Math.Round(arrD[i]));
                return colors;
            }
            else if (vData.GetType() == typeof(float[]))
            {
                float[] arrF = vData as float[];
                for (int i = 0; i < arrF.Length; i++)
                    colors[i] = ColorFromRgb((int)Math.Round(arrF[i]));
                return colors;
            }
            else if (vData.GetType() == typeof(int[]))
            {
                int[] arrI = vData as int[];
                for (int i = 0; i < arrI.Length; i++)
                    colors[i] = ColorFromRgb(arrI[i]);
                return colors;
            }
            else if (vData.GetType() == typeof(object[]))
            {
                // Each element must be a boxed double; unboxing an int or float stored in an
                // object array with (double) throws InvalidCastException.
                object[] arrO = vData as object[];
                for (int i = 0; i < arrO.Length; i++)
                    colors[i] = ColorFromRgb((int)Math.Round((double)arrO[i]));
                return colors;
            }
            else
                return null;
        }

        /// <summary>
        /// Packs red into the low byte, green into the next and blue into the third, giving the
        /// 0x00BBGGRR layout; for example r=0x12, g=0x34, b=0x56 gives 0x563412.
        /// </summary>
        private static uint UintFromRGB(byte r, byte g, byte b)
        {
            return (r | (uint)(g << 8) | (uint)(b << 16));
        }

        /// <summary>
        /// Unpacks a 0x00BBGGRR value. The divisors are 1, 256 and 65536, so 0x563412 gives r=0x12,
        /// g=0x3400/256=0x34 and b=0x560000/65536=0x56. Bits above the third byte are masked away.
        /// </summary>
        public static Color ColorFromRgb(uint rgbColor)
        {
            // Just for fun, not using bit shifts
            uint r = (rgbColor & UintFromRGB(255, 0, 0)) / UintFromRGB(1, 0, 0);
            uint g = (rgbColor & UintFromRGB(0, 255, 0)) / UintFromRGB(0, 1, 0);
            uint b = (rgbColor & UintFromRGB(0, 0, 255)) / UintFromRGB(0, 0, 1);
            // The three-argument Color.FromArgb sets alpha to 255, so every colour converted in
            // from the interface is opaque.
            return Color.FromArgb((int)r, (int)g, (int)b);
        }

        /// <summary>
        /// Discards alpha: a half-transparent red and an opaque red both pack to 0x0000FF.
        /// </summary>
        public static uint RgbFromColor(Color color)
        {
            return UintFromRGB(color.R, color.G, color.B);
        }

        public static int IntRgbFromColor(Color color)
        {
            return (int)RgbFromColor(color);
        }

        /// <summary>
        /// Null-preserving array forms of the single-colour conversions; an empty input gives an
        /// empty output.
        /// </summary>
        public static uint[] RgbFromColors(Color[] colors)
        {
            if (colors == null)
                return null;
            uint[] rgbColors = new uint[colors.Length];
            for (int i = 0; i < colors.Length; i++)
                rgbColors[i] = RgbFromColor(colors[i]);
            return rgbColors;
        }

        public static int[] IntRgbFromColors(Color[] colors)
        {
            if (colors == null)
                return null;
            int[] rgbColors = new int[colors.Length];
            for (int i = 0; i < colors.Length; i++)
                rgbColors[i] = IntRgbFromColor(colors[i]);
            return rgbColors;
        }

        /// <summary>
        /// Reinterprets the int's bits as unsigned, so a negative value such as -1 (0xFFFFFFFF)
        /// unpacks to white with its top byte ignored.
        /// </summary>
        public static Color ColorFromRgb(int rgbColor)
        {
            return ColorFromRgb((uint)rgbColor);
        }

        /// <summary>
        /// Null input returns null, which the colour-array setters pass on to the control when the
        /// caller supplies no colours or an empty array.
        /// </summary>
        public static Color[] ColorsFromRgb(int[] rgbColors)
        {
            Color[] colors = null;
            if (rgbColors != null)
            {
                colors = new Color[rgbColors.Length];
                for (int i = 0; i < rgbColors.Length; i++)
                    colors[i] = ColorFromRgb(rgbColors[i]);
            }
            return colors;
        }

        /// <summary>
        /// Each cast keeps only the low 16 bits, so 70000 becomes 4464 (70000 - 65536); values
        /// within -32768..32767 pass through unchanged.
        /// </summary>
        public static short[] ShortFromInts(int[] values)
        {
            if (values == null)
                return null;
            short[] shorts = new short[values.Length];
            for (int i = 0; i < values.Length; i++)
                shorts[i] = (short)values[i];
            return shorts;
        }

        /// <summary>
        /// Unchecked conversion: packed colours stay positive, while a value above int.MaxValue
        /// would come out negative.
        /// </summary>
        public static int[] IntFromRgbs(uint[] values)
        {
            if (values == null)
                return null;
            int[] ints = new int[values.Length];
            for (int i = 0; i < values.Length; i++)
                ints[i] = (int)values[i];
            return ints;
        }

        public static int[] IntFromShorts(short[] values)
        {
            if (values == null)
                return null;
            int[] ints = new int[values.Length];
            for (int i = 0; i < values.Length; i++)
                ints[i] = values[i];
            return ints;
        }

        /// <summary>
        /// Joins lines with CRLF so the grid text reads as one string; values must not be null.
        /// </summary>
        public static string StringFromStrings(string[] values)
        {
            return string.Join("\r\n", values);
        }

        /// <summary>
        /// Inverse of StringFromStrings: line feeds are dropped and the string is split on carriage
        /// returns into at most 100 parts, with the 100th part keeping the rest. For example
        /// "a\r\nb" gives ["a","b"], and a string ending in "\r\n" gives a trailing empty line.
        /// value must not be null.
        /// </summary>
        public static string[] StringsFromString(string value)
        {
            return value.Replace("\n", "").Split("\r".ToCharArray(), 100);
        }
        #endregion

        #region FW event handlers
        /// <summary>
        /// All seven draw handlers share one pattern. They return early when no callback is set,
        /// get a device context from the event's Graphics, call the client with it, log and swallow
        /// any exception so a failing client cannot break the control's paint, and release the
        /// context in finally.
        /// </summary>
        void _oTrc_DrawAfterBackground(object sender, DrawTraceEventArgs e)
        {
            if (_oIfcTraceDraw == null)
                return;
            // While the HDC is held the Graphics object cannot be used for GDI+ drawing, so the
            // release in finally must run before the control continues painting.
            IntPtr hdc = e.Graphics.GetHdc();
            try
            {
                // The same handle goes in both device-context arguments, narrowed to 32 bits;
                // e.Printing tells the client whether the output is for a printer.
                _oIfcTraceDraw.DrawBackground(hdc.ToInt32(), hdc.ToInt32(), e.Printing);
            }
            catch (Exception ex)
            {
                TracePrint(TraceLevel.Error, "DrawEngineAdapter::DrawAfterBackground failure; {0}", ex.Message);
            }
            finally
            {
                e.Graphics.ReleaseHdc(hdc);
            }
        }

        void _oTrc_DrawBeforeBackground(object sender, DrawTraceEventArgs e)
        {
            if (_oIfcTraceDraw == null)
                return;
            IntPtr hdc = e.Graphics.GetHdc();
            try
            {
                _oIfcTraceDraw.DrawBeforeBackground(hdc.ToInt32(), hdc.ToInt32(), e.Printing);
            }
            catch (Exception ex)
            {
                TracePrint(TraceLevel.Error, "DrawEngineAdapter::DrawBeforeBackground failure; {0}", ex.Message);
            }
            finally
            {
                e.Graphics.ReleaseHdc(hdc);
            }
        }

        /// <summary>
        /// Indexed marker events go to the ITraceDraw2 callback and carry the marker index from the
        /// event, narrowed to short; marker 3 reaches the client as 3.
        /// </summary>
        void _oTrc_DrawBeforeMarkerInx(object sender, DrawTraceEventArgs e)
        {
            if (_oIfcTraceDraw2 == null)
                return;
            IntPtr hdc = e.Graphics.GetHdc();
            try
            {
                _oIfcTraceDraw2.DrawBeforeMarkerInx(hdc.ToInt32(), hdc.ToInt32(), e.Printing,(short) e.Index);
            }
            catch (Exception ex)
            {
                TracePrint(TraceLevel.Error, "DrawEngineAdapter::DrawBeforeMarkerInx failure; {0}", ex.Message);
            }
            finally
            {
                e.Graphics.ReleaseHdc(hdc);
            }
        }

        void _oTrc_DrawAfterMarkerInx(object sender, DrawTraceEventArgs e)
        {
            if (_oIfcTraceDraw2 == null)
                return;
            IntPtr hdc = e.Graphics.GetHdc();
            try
            {
                _oIfcTraceDraw2.DrawMarkerInx(hdc.ToInt32(), hdc.ToInt32(), e.Printing,(short)   e.Index);
            }
            catch (Exception ex)
            {
                TracePrint(TraceLevel.Error, "DrawEngineAdapter::DrawAfterMarkerInx failure; {0}", ex.Message);
            }
            finally
            {
                e.Graphics.ReleaseHdc(hdc);
            }
        }


        /// <summary>
        /// The before-marker event maps to DrawBeforeMarker and the after-marker event below maps
        /// to DrawMarker; that pairing is what the client sees, so both must stay as they are.
        /// </summary>
        void _oTrc_DrawBeforeMarker(object sender, DrawTraceEventArgs e)
        {
            if (_oIfcTraceDraw == null)
                return;
            IntPtr hdc = e.Graphics.GetHdc();
            try
            {
                _oIfcTraceDraw.DrawBeforeMarker(hdc.ToInt32(), hdc.ToInt32(), e.Printing);
            }
            catch (Exception ex)
            {
                TracePrint(TraceLevel.Error, "DrawEngineAdapter::DrawBeforeMarker failure; {0}", ex.Message);
            }
            finally
            {
                e.Graphics.ReleaseHdc(hdc);
            }
        }

        void _oTrc_DrawAfterMarker(object sender, DrawTraceEventArgs e)
        {
            if (_oIfcTraceDraw == null)
                return;
            IntPtr hdc = e.Graphics.GetHdc();
            try
            {
                _oIfcTraceDraw.DrawMarker(hdc.ToInt32(), hdc.ToInt32(), e.Printing);
            }
            catch (Exception ex)
            {
                TracePrint(TraceLevel.Error, "DrawEngineAdapter::DrawAfterMarker failure; {0}", ex.Message);
            }
            finally
            {
                e.Graphics.ReleaseHdc(hdc);
            }
        }

        /// <summary>
        /// Called after the control draws its data; the client's DrawData draws on top of the
        /// trace.
        /// </summary>
        void _oTrc_DrawAfterData(object sender, DrawTraceEventArgs e)
        {
            if (_oIfcTraceDraw == null)
                return;
            IntPtr hdc = e.Graphics.GetHdc();
            try
            {
                _oIfcTraceDraw.DrawData(hdc.ToInt32(), hdc.ToInt32(), e.Printing);
            }
            catch (Exception ex)
            {
                TracePrint(TraceLevel.Error, "DrawEngineAdapter::DrawAfterData failure; {0}", ex.Message);
            }
            finally
            {
                e.Graphics.ReleaseHdc(hdc);
            }
        }
        #endregion

        /// <summary>
        /// Debug-only check that a single thread owns drawing on this graphics; the Conditional
        /// attribute removes every call from non-DEBUG builds.
        /// </summary>
        [Conditional("DEBUG")]
        private void DebugVerifyDrawStart()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            // Claims ownership only if nobody holds it (-1). prev is the previous owner: -1 means
            // the claim succeeded, the same thread id means a re-entrant start, and any other id
            // means a second thread is drawing at the same time.
            int prev = Interlocked.CompareExchange(ref _drawingThreadId, threadId, -1);
            if (prev != -1 && prev != threadId)
            {
                AssertUtil.DebugAssert("DebugVerifyDrawStart", false, string.Format("Another thread (ID={0} was drawing on this graphics when this thread (ID={1}) tried to draw on the same graphics. Missing DrawMutex protection in DrawEngineCtl's properties?", prev, threadId));
            }
        }

        [Conditional("DEBUG")]
        private void DebugVerifyDrawEnd()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            // Releases ownership only if this thread holds it; a different previous id means
            // another thread took over during this thread's drawing.
            int prev = Interlocked.CompareExchange(ref _drawingThreadId, -1, threadId);
            if (prev != -1 && prev != threadId)
            {
                AssertUtil.DebugAssert("DebugVerifyDrawEnd", false, string.Format("Another thread (ID={0} drew on the same graphics while this thread (ID={1}) was drawing. Missing DrawMutex protection in DrawEngineCtl's properties?", prev, threadId));
            }
        }
        /// <summary>
        /// Thread id of the current drawer, or -1 when no thread is drawing; changed only through
        /// Interlocked so the debug checks are atomic.
        /// </summary>
        private int _drawingThreadId = -1;

        //-----------------------------------
        // DrawEngineAdapter::CData

        public class CData : TallalorTrace.IData, IEnumerable, TallalorTrace.Data
        {
            private DrawEngineCtl _oTrc;
            /// <summary>
            /// Holds one CDataTrc per trace of the underlying Data, indexed by trace number; it is
            /// null when there are no traces.
            /// </summary>
            private CDataTrc[] _oDataTraces;
            private Graph.DrawEngine.Data _oData;

            /// <summary>
            /// Builds the trace wrappers immediately, so traces that already exist in the control
            /// are indexable as soon as the adapter is constructed.
            /// </summary>
            public CData(DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                _oData = _oTrc.CData;
                TraceCountChanged();
            }

            // Temp fix to update _oDataTraces array with one member for each Trace in the underlying Data object
            private void TraceCountChanged()
            {
                // Reconciles the wrapper array with the control's trace count while reusing
                // existing wrappers. For example, growing 2 to 3 copies wrappers 0 and 1 and
                // creates wrapper 2; shrinking 3 to 1 keeps wrapper 0 and nulls slots 1 and 2 of
                // the old array; a count of 0 leaves the field null. It runs only from the
                // constructor and the TraceCount setter, so the indexer reflects the count as of
                // the last of those.
                if (_oData.Count == 0 && _oDataTraces == null)
                    return;
                if (_oDataTraces != null && _oData.Count == _oDataTraces.Length)
                    return;
                CDataTrc[] dataTraces = null;
                if (_oData.Count > 0)
                    dataTraces = new CDataTrc[_oData.Count];
                // With a null array on either side the length counts as 0, so the copy loop does
                // nothing and only creation or clearing happens.
                int lengthOld = _oDataTraces == null ? 0 : _oDataTraces.Length;
                int lengthNew = dataTraces == null ? 0 : dataTraces.Length;
                int lengthMin = Math.Min(lengthNew, lengthOld);
                for (int i = 0; i < lengthMin; i++)
                    dataTraces[i] = _oDataTraces[i];
                for (int i = lengthMin; i < lengthOld; i++)
                    _oDataTraces[i] = null;
                // New wrappers capture the control's trace at index i when they are created;
                // existing wrappers keep the trace object they captured earlier.
                for (int i = lengthMin; i < lengthNew; i++)
                    dataTraces[i] = new CDataTrc(_oTrc, (short) i);
                _oDataTraces = dataTraces;
            }

            /// <summary>
            /// Fixed at true; writes are ignored.
            /// </summary>
            public bool IsNewScan { get { return true; } set { } }
            public double XFirst { get { return _oData.XFirst; } set { _oData.XFirst = value; } }
            public bool IsDrawOnDataSet { get { return _oData.IsDrawOnDataSet; } set { _oData.IsDrawOnDataSet = value; } }
            public bool IsZoom { get { return _oData.IsZoom; } set { _oData.IsZoom = value; } }
            public double XGapWidth { get { return _oData.XGapWidth; } set { _oData.XGapWidth = value; } }
            public short BarBase { get { return _oData.BarBase; } set { _oData.BarBase = value; } }
            /// <summary>
            /// Reads return the control's float array directly; writes accept only float[] and
            /// clear on empty, per ToFloatArray.
            /// </summary>
            public object SymStateArr
            {
                get { return _oData.SymStates; }
                set { _oData.SymStates = DrawEngineAdapter.ToFloatArray(value); }
            }

            public double SegFirst { get { return _oData.SegFirst; } set { _oData.SegFirst = value; } }
            public object SymPilotArr
            {
                get { return _oData.SymPilots; }
                set { _oData.SymPilots = DrawEngineAdapter.ToFloatArray(value); }
            }

            /// <summary>
            /// The setter must resize the control before the wrappers, because TraceCountChanged
            /// reads the new count back from _oData.
            /// </summary>
            public short TraceCount
            {
                get { return (short)_oData.Count; }
                set { _oData.Count = value; TraceCountChanged(); }
            }

            public double XOffset { get { return _oData.XOffset; } set { _oData.XOffset = value; } }
            public void Clear() { if (_oData != null) _oData.Clear(); }
            public short XPointsPerSymbol { get { return _oData.XPointsPerSymbol; } set { _oData.XPointsPerSymbol = value; } }
            public short get_BarAt(int iPnt) { return _oData.BarAt(iPnt); }
            public short PointsPerSymbol { get { return _oData.PointsPerSymbol; } set { _oData.PointsPerSymbol = value; } }
            public double XDelta { get { return _oData.XDelta; } set { _oData.XDelta = value; } }
            public bool IsMinMax { get { return _oData.IsMinMax; } set { _oData.IsMinMax = value; } }
            /// <summary>
            /// Picks the overload from the runtime type of vYReal. vX must be double[] and vYImag
            /// must have the same element type as vYReal, or the casts throw. Any other vYReal type
            /// is ignored without error.
            /// </summary>
            public void DataXYSet(object vX, object vYReal, object vYImag, int nCnt, int nOffset)
            {
                if (vYReal.GetType() == typeof(double[]))
                    _oData.DataXYSet((double[])vX, (double[])vYReal, (double[])vYImag, nCnt, nOffset);
                else if (vYReal.GetType() == typeof(float[]))
                    _oData.DataXYSet((double[])vX, (float[])vYReal, (float[])vYImag, nCnt, nOffset);
            }
            public bool IsX { get { return _oData.IsX; } }
            /// <summary>
            /// Enumerates the trace wrappers in index order; with no traces the array is null.
            /// </summary>
            public IEnumerator GetEnumerator() { return _oDataTraces.GetEnumerator(); }
            public double XBlankMax { get { return _oData.XBlankMax; } set { _oData.XBlankMax = value; } }
            /// <summary>
            /// Returns the cached wrapper for trace inx; an index outside the count last reconciled
            /// throws IndexOutOfRangeException.
            /// </summary>
            public TallalorTrace.DataTrc this[short inx]
            {
                get
                {
                    return _oDataTraces[inx];
                }
            }
            public double SegDelta { get { return _oData.SegDelta; } set { _oData.SegDelta = value; } }
            /// <summary>
            /// Accepts either a short array of segment values or a raw address boxed as int or
            /// long. An address of 0 clears the segments; a long address is wrapped in an IntPtr;
            /// an int goes to the int overload of SegsSet. Any other value goes through
            /// ToShortArray, so a wrong type or empty array also clears.
            /// </summary>
            public object SegArr
            {
                get
                {
                    return _oData.Segs;
                }
                set
                {
                    if (value != null &&
                            (value.GetType() == typeof(int) || value.GetType() == typeof(long)))
                    {
                        // Convert.ToInt64 handles both boxed int and boxed long, so a zero address
                        // is caught before either pointer overload is called.
                        if (System.Convert.ToInt64(value) == 0)
                        {
                            _oData.Segs = null;
                        }
                        else if (value.GetType() == typeof(long))
                            _oData.SegsSet(new IntPtr((long)value));
                        else
                            _oData.SegsSet((int)value);
                    }
                    else
                        _oData.Segs = DrawEngineAdapter.ToShortArray(value);
                }
            }
            /// <summary>
            /// Pointer-only form of SegArr that also passes an element count; both int and long
            /// addresses are wrapped in an IntPtr here, and array values and other types do
            /// nothing.
            /// </summary>
            public void SegArrSet(object value, int nCnt)
            {
                if (value != null && (value.GetType() == typeof(int) || value.GetType() == typeof(long)))
                {
                    if (System.Convert.ToInt64(value) == 0)
                    {
                        _oData.Segs = null;
                    }
                    else if (value.GetType() == typeof(long))
                        _oData.SegsSet(new IntPtr((long)value), nCnt);
                    else
                        _oData.SegsSet(new IntPtr((int)value), nCnt);
                }
            }

            /// <summary>
            /// Count and DispRgnArr read trace 0 only, so they reflect the first trace even when
            /// several exist.
            /// </summary>
            public int Count { get { return _oData[0].Count; } }
            public string XUnit { get { return _oData.XUnit; } set { _oData.XUnit = value; } }
            public object DispRgnArr
            {
                get { return _oData[0].DispRegions; }
                set { _oData[0].DispRegions = DrawEngineAdapter.ToIntArray(value); }
            }
            public double XBlankMin { get { return _oData.XBlankMin; } set { _oData.XBlankMin = value; } }
            public bool IsXBlank { get { return _oData.IsXBlank; } set { _oData.IsXBlank = value; } }
            public bool IsComplex { get { return _oData.IsComplex; } }
            public bool IsPower { get { return _oData.IsPower; } set { _oData.IsPower = value; } }
            public object BarArr
            {
                get { return _oData.Bars; }
                set { _oData.Bars = DrawEngineAdapter.ToShortArray(value); }
            }

            /// <summary>
            /// Widens int or short arrays element by element; a null input stays null.
            /// </summary>
            private double[] AsDoubleArray(int[] src)
            {
                if (src == null)
                    return null;
                double[] ret = new double[src.Length];
                for (int i = 0; i < src.Length; i++)
                    ret[i] = src[i];
                return ret;
            }
            private double[] AsDoubleArray(short[] src)
            {
                if (src == null)
                    return null;
                double[] ret = new double[src.Length];
                for (int i = 0; i < src.Length; i++)
                    ret[i] = src[i];
                return ret;
            }
            /// <summary>
            /// Float and double data go to the Data object as a whole, while int and short data,
            /// and raw pointers, go to trace 0 only. Other types of vData are ignored.
            /// </summary>
            public void DataSet(object vData, bool bComplex, bool bX, int nCnt, int nOffset)
            {
                if (vData.GetType() == typeof(double[]))
                    _oData.DataSet((double[])vData, bComplex, bX, nCnt, nOffset);
                else if (vData.GetType() == typeof(float[]))
                    _oData.DataSet((float[])vData, bComplex, bX, nCnt, nOffset);
                else if (vData.GetType() == typeof(int[]))
                    _oData[0].DataSet((int[])vData, bComplex, bX, nCnt, nOffset);
                else if (vData.GetType() == typeof(short[]))
                    _oData[0].DataSet((short[])vData, bComplex, bX, nCnt, nOffset);
                else if (vData.GetType() == typeof(int) || vData.GetType() == typeof(long))
                {
                    // Number of elements the pointer must cover: the offset plus nCnt points of 1
                    // value (real), 2 values (complex), and 1 more when X values are included. For
                    // example, nOffset 4, nCnt 100, complex with X gives 4 + 100 * 3 = 304.
                    int cnt = nOffset + nCnt * ((bComplex ? 2 : 1) + (bX ? 1 : 0));
                    IntPtr ptr;
                    if (vData.GetType() == typeof(long))
                        ptr = new IntPtr((long)vData);
                    else
                        ptr = new IntPtr((int)vData);
                    _oData[0].DataSet(ptr, cnt, bComplex, bX, nCnt, nOffset);
                }
            }

            public double XGapStart { get { return _oData.XGapStart; } set { _oData.XGapStart = value; } }
            public int BarCount { get { return _oData.BarCount; } }
            public TallalorTrace.TrcCodeOrder CodeOrder { get { return _oData.CodeOrder; } set { _oData.CodeOrder = value; } }
            public string YUnit { get { return _oData.YUnit; } set { _oData.YUnit = value; } }
            public bool YUnitAutoOff { get { return false; } set { } }
            /// <summary>
            /// The real and imaginary unit properties share the one Y unit in the control, so
            /// setting either changes YUnit and all three.
            /// </summary>
            public string YRealUnit { get { return _oData.YUnit; } set { _oData.YUnit = value; } }
            public string YImagUnit { get { return _oData.YUnit; } set { _oData.YUnit = value; } }
            public string SegUnit { get { return _oData.SegUnit; } set { _oData.SegUnit = value; } }
            public int SegCount { get { return _oData.SegCount; } set { _oData.SegCount = value; } }
            public short get_SegAt(int iPnt) { return _oData.SegAt(iPnt); }
            /// <summary>
            /// Scroll and segment-offset members have no counterpart in the control: they read 0 or
            /// false and ignore writes.
            /// </summary>
            public int XScrollPoints { get { return 0; } set { } }
            public double XScrollWidth { get { return 0; } set { } }
            public bool IsXScrollWidth { get { return false; } set { } }
            public double SegOffset { get { return 0; } set { } }

            // No framework support
            public int NumTimeSegs  {
                get { return 0; }
                set {  }
            }
            public double TimeSegXDelta
            {
                get { return 0; }
                set { }
            }
        }

        //-----------------------------------
        // DrawEngineAdapter::CDraw

        public class CDraw : TallalorTrace.IDraw, TallalorTrace.Draw
        {
            /// <summary>
            /// Like every wrapper here, it keeps the control only to fetch its Draw sub-object once
            /// in the constructor.
            /// </summary>
            private DrawEngineCtl _oTrc;
            private Draw _oDraw;

            public CDraw(DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                _oDraw = _oTrc.CDraw;
            }

            /// <summary>
            /// The control keeps one graph type per trace; this reads the first, and a write
            /// replaces the whole array with a single entry.
            /// </summary>
            public TallalorTrace.TrcGraphType GraphType { get { return _oDraw.GraphType[0]; } set { _oDraw.GraphType = new GraphDrawType[] { value }; } }

            /// <summary>
            /// Colour arrays travel as packed int RGB values: reads pack the control's Colors, and
            /// writes unpack them. An empty or non-int[] value becomes null in the control, per
            /// ToIntArray.
            /// </summary>
            public object LimColorArr
            {
                get { return IntRgbFromColors(_oDraw.AltColor); }
                set { _oDraw.AltColor = DrawEngineAdapter.ColorsFromRgb(DrawEngineAdapter.ToIntArray(value)); }
            }

            public bool IsOnlySymbols { get { return _oDraw.IsOnlySymbols; } set { _oDraw.IsOnlySymbols = value; } }
            public TallalorTrace.TrcStateDrawType SymStateExtent { get { return _oDraw.SymStateExtent; } set { _oDraw.SymStateExtent = value; } }
            public bool IsMinMaxConnect { get { return _oDraw.IsMinMaxConnect; } set { _oDraw.IsMinMaxConnect = value; } }

            /// <summary>
            /// Pixel line width of the first trace only.
            /// </summary>
            public int LineWidthPix { get { return _oDraw.LineWidthPix(0); } }

            public object ColorArr
            {
                get { return DrawEngineAdapter.IntRgbFromColors(_oDraw.Color); }
                set { _oDraw.Color = DrawEngineAdapter.ColorsFromRgb(DrawEngineAdapter.ToIntArray(value)); }
            }


            public TallalorTrace.TrcSymbolDrawType SymType { get { return _oDraw.SymType; } set { _oDraw.SymType = value; } }
            public bool IsBarBitRev { get { return _oDraw.IsBarBitRev; } }
            public TallalorTrace.TrcStateType SymStateShape { get { return _oDraw.SymStateShape; } set { _oDraw.SymStateShape = value; } }
            public TallalorTrace.TrcPointType PointType { get { return _oDraw.PointType; } set { _oDraw.PointType = value; } }
            public int BarBitRevMsb { get { return _oDraw.BarBitRevMsb; } }
            public float AvgLineWidth { get { return _oDraw.AvgLineWidth; } set { _oDraw.AvgLineWidth = value; } }
            public TallalorTrace.TrcStateType SymPilotShape { get { return _oDraw.SymPilotShape; } set { _oDraw.SymPilotShape = value; } }

            public object MgnColorArr
            {
                get { return DrawEngineAdapter.IntRgbFromColors(_oDraw.MgnColor); }
                set { _oDraw.MgnColor = DrawEngineAdapter.ColorsFromRgb(DrawEngineAdapter.ToIntArray(value)); }
            }

            public bool Visible { get { return _oDraw.Visible; } set { _oDraw.Visible = value; } }

            public object BarColorArr
            {
                get { return DrawEngineAdapter.IntRgbFromColors(_oDraw.BarColors); }
                set { _oDraw.BarColors = DrawEngineAdapter.ColorsFromRgb(DrawEngineAdapter.ToIntArray(value)); }
            }

            public float SymPilotSize { get { return _oDraw.SymPilotSize; } set { _oDraw.SymPilotSize = value; } }
            public uint SymColor
            {
                get { return DrawEngineAdapter.RgbFromColor(_oDraw.SymColor); }
                set { _oDraw.SymColor = DrawEngineAdapter.ColorFromRgb(value); }
            }

            public int get_SegColorAt(int iInx)
            {
                return (int)DrawEngineAdapter.RgbFromColor(_oDraw.SegColorAt(iInx));
            }

            public TallalorTrace.TrcShape ShapeType { get { return _oDraw.ShapeType; } set { _oDraw.ShapeType = value; } }

            /// <summary>
            /// Reads the first trace colour; a write replaces the per-trace colour array with one
            /// colour, dropping any others previously set through ColorArr.
            /// </summary>
            public uint Color
            {
                get
                {
                    Color c = _oDraw.Color[0];
                    uint rgbColor = DrawEngineAdapter.RgbFromColor(c);
                    return rgbColor;
                }
                set { _oDraw.Color = new Color[] { DrawEngineAdapter.ColorFromRgb(value) }; }
            }

            public int ShapeSize { get { return _oDraw.ShapeSize; } set { _oDraw.ShapeSize = value; } }
            public object SegColorArr
            {
                get { return DrawEngineAdapter.IntRgbFromColors(_oDraw.SegColors); }
                set { _oDraw.SegColors = DrawEngineAdapter.ColorsFromRgb(DrawEngineAdapter.ToIntArray(value)); }
            }
            public float SymStateSize { get { return _oDraw.SymStateSize; } set { _oDraw.SymStateSize = value; } }

            /// <summary>
            /// Same single-entry rule as Color: writes replace the per-trace width array with one
            /// value.
            /// </summary>
            public float LineWidth { get { return _oDraw.LineWidth[0]; } set { _oDraw.LineWidth = new float[] { value }; } }
            /// <summary>
            /// The control stores the order as int and the interface uses short: reads narrow it
            /// (values beyond 16 bits wrap), and writes widen the short array, with empty or
            /// non-short[] values clearing it.
            /// </summary>
            public object OrderArr
            {
                get { return DrawEngineAdapter.ShortFromInts(_oDraw.Order); }
                set { _oDraw.Order = DrawEngineAdapter.IntFromShorts(DrawEngineAdapter.ToShortArray(value)); }
            }

            public uint AvgColor
            {
                get { return DrawEngineAdapter.RgbFromColor(_oDraw.AvgColor); }
                set { _oDraw.AvgColor = DrawEngineAdapter.ColorFromRgb(value); }
            }
        }

        //-----------------------------------
        // DrawEngineAdapter::CGrid

        public class CGrid : TallalorTrace.IGrid, TallalorTrace.Grid
        {
            private DrawEngineCtl _oTrc;
            private Grid _oGrid;

            /// <summary>
            /// Grid rectangle edges are read-only pixel values from the control's GridRectangle.
            /// </summary>
            public CGrid(DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                _oGrid = _oTrc.CGrid;
            }

            public short YTicks { get { return _oGrid.YTicks; } set { _oGrid.YTicks = value; } }
            public int Top { get { return _oGrid.GridRectangle.Top; } }
            public int Bottom { get { return _oGrid.GridRectangle.Bottom; } }
            public short XTicks { get { return _oGrid.XTicks; } set { _oGrid.XTicks = value; } }
            public uint BackColor
            {
                get { return DrawEngineAdapter.RgbFromColor(_oGrid.BackColor); }
                set { _oGrid.BackColor = DrawEngineAdapter.ColorFromRgb(value); }
            }

            public bool Visible { get { return _oGrid.Visible; } set { _oGrid.Visible = value; } }
            public TallalorTrace.TrcAppearanceType Appearance { get { return _oGrid.BorderStyle; } set { _oGrid.BorderStyle = value; } }
            public int Right { get { return _oGrid.GridRectangle.Right; } }

            public uint Color
            {
                get { return DrawEngineAdapter.RgbFromColor(_oGrid.Color); }
                set { _oGrid.Color = DrawEngineAdapter.ColorFromRgb(value); }
            }

            public TallalorTrace.TrcGridType YLineType { get { return _oGrid.YLineType; } set { _oGrid.YLineType = value; } }
            public TallalorTrace.TrcGridType XLineType { get { return _oGrid.XLineType; } set { _oGrid.XLineType = value; } }

            /// <summary>
            /// Hit-tests a pixel position against the grid area, wrapping the two coordinates in a
            /// Point.
            /// </summary>
            public bool IsInGrid(int XPix, int YPix)
            {
                return _oGrid.IsInGrid(new Point(XPix, YPix));
            }

            public int Left { get { return _oGrid.GridRectangle.Left; } }
            public float LineWidth { get { return _oGrid.LineWidth; } set { _oGrid.LineWidth = value; } }
            /// <summary>
            /// The control holds grid text as lines; the interface exposes one CRLF-joined string,
            /// converted by StringFromStrings and StringsFromString.
            /// </summary>
            public string Text
            {
                get { return DrawEngineAdapter.StringFromStrings(_oGrid.Text); }
                set { _oGrid.Text = DrawEngineAdapter.StringsFromString(value); }
            }
            public uint BorderColor
            {
                get { return DrawEngineAdapter.RgbFromColor(_oGrid.BorderColor); }
                set { _oGrid.BorderColor = DrawEngineAdapter.ColorFromRgb(value); }
            }

            public float BorderLineWidth { get { return _oGrid.BorderLineWidth; } set { _oGrid.BorderLineWidth = value; } }

            // Probably won't exist
            public double XPerTick { get { return 0; } set { } }
            /// <summary>
            /// Tick-spacing members are not backed by the control: the per-tick values read 0, the
            /// tick types read fixed linear and trace values, and all writes are ignored.
            /// </summary>
            public TallalorTrace.TrcXDivType XTicksType { get { return TallalorTrace.TrcXDivType.TRC_XGRID_DIV_LIN; } set { } }
            public double YPerTick { get { return 0; } set { } }
            public TallalorTrace.TrcYDivType YTicksType { get { return TallalorTrace.TrcYDivType.TRC_YDIV_TRC; } set { } }
        }

        //-----------------------------------
        // DrawEngineAdapter::CAnnotation

        public class CAnnotation : TallalorTrace.IAnnotation, TallalorTrace.Annotation
        {
            private DrawEngineCtl _oTrc;
            private Annotation _oAnnot;
            private CFont _oFont;

            /// <summary>
            /// Annotation wrapper; the font wrapper is created on the first Font read.
            /// </summary>
            public CAnnotation(DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                _oAnnot = _oTrc.CAnnotation;
            }

            public bool XVisible { get { return _oAnnot.XVisible; } set { _oAnnot.XVisible = value; } }
            /// <summary>
            /// The four column and line properties map to the sides of TextPerimeter and only have
            /// meaning in grid units. Reads return 0 when the perimeter uses another unit.
            /// </summary>
            public float ColsRight
            {
                get { return _oAnnot.TextPerimeter.Unit == PerimeterUnit.PU_GRID ? (float) _oAnnot.TextPerimeter.Right : 0; }
                set
                {
                    // Read-modify-write: the perimeter is fetched, changed and assigned back
                    // through the property so the control receives the change.
                    Perimeter p = _oAnnot.TextPerimeter;
                    if (p.Unit != PerimeterUnit.PU_GRID)
                        p = new Perimeter(0,0,0,0,PerimeterUnit.PU_GRID);
                    p.Right = value;
                    _oAnnot.TextPerimeter = p;
                }
            }

            public float ColsLeft
            {
                get { return _oAnnot.TextPerimeter.Unit == PerimeterUnit.PU_GRID ? (float) _oAnnot.TextPerimeter.Left : 0; }
                set
                {
                    Perimeter p = _oAnnot.TextPerimeter;
                    if (p.Unit != PerimeterUnit.PU_GRID)
                        p = new Perimeter(0, 0, 0, 0, PerimeterUnit.PU_GRID);
                    p.Left = value;
                    _oAnnot.TextPerimeter = p;
                }
            }

            public int Top { get { return _oAnnot.ClientRectangle.Top; } }
            public string Title { get { return _oAnnot.Title; } set { _oAnnot.Title = value; } }
            public int Bottom { get { return _oAnnot.ClientRectangle.Bottom; } }
            public bool IsLinesTopAuto { get { return _oAnnot.IsLinesTopAuto; } set { _oAnnot.IsLinesTopAuto = value; } }
            /// <summary>
            /// The getter reuses one CFont and refreshes it from the current annotation font on
            /// each read, so a caller holding a previously returned object sees it change. The
            /// setter builds a fresh System.Drawing.Font from the IFontDisp values.
            /// </summary>
            public IFontDisp Font
            {
                get {
                    if (_oFont == null)
                        _oFont = new CFont(_oAnnot.Font);
                    else
                        _oFont.FromFont(_oAnnot.Font);
                    return _oFont;
                }
                set { _oAnnot.Font = CFont.CreateFrom(value); }
            }

            public uint BackColor
            {
                get { return DrawEngineAdapter.RgbFromColor(_oAnnot.BackColor); }
                set { _oAnnot.BackColor = DrawEngineAdapter.ColorFromRgb(value); }
            }

            public string YTitle { get { return _oAnnot.YTitle; } set { _oAnnot.YTitle = value; } }
            public string XTitle { get { return _oAnnot.XTitle; } set { _oAnnot.XTitle = value; } }
            public TallalorTrace.TrcAnnotType XNumberType { get { return _oAnnot.XNumberType; } set { _oAnnot.XNumberType = value; } }

            public uint YColor
            {
                get { return DrawEngineAdapter.RgbFromColor(_oAnnot.YColor); }
                set { _oAnnot.YColor = DrawEngineAdapter.ColorFromRgb(value); }
            }

            public float LinesTop
            {
                get { return _oAnnot.TextPerimeter.Unit == PerimeterUnit.PU_GRID ? (float) _oAnnot.TextPerimeter.Top : 0; }
                set
                {
                    Perimeter p = _oAnnot.TextPerimeter;
                    if (p.Unit != PerimeterUnit.PU_GRID)
                        p = new Perimeter(0,0,0,0,PerimeterUnit.PU_GRID);
                    p.Top= value;
                    _oAnnot.TextPerimeter = p;
                }
            }

            public int Right { get { return _oAnnot.ClientRectangle.Right; } }

            public uint Color
            {
                get { return DrawEngineAdapter.RgbFromColor(_oAnnot.Color); }
                set { _oAnnot.Color = DrawEngineAdapter.ColorFromRgb(value); }
            }

            public TallalorTrace.TrcAnnotType YNumberType { get { return _oAnnot.YNumberType; } set { _oAnnot.YNumberType = value; } }
            public float LinesBottom
            {
                get { return _oAnnot.TextPerimeter.Unit == PerimeterUnit.PU_GRID ? (float) _oAnnot.TextPerimeter.Bottom : 0; }
                set
                {
                    Perimeter p = _oAnnot.TextPerimeter;
                    if (p.Unit != PerimeterUnit.PU_GRID)
                        p = new Perimeter(0, 0, 0, 0, PerimeterUnit.PU_GRID);
                    p.Bottom = value;
                    _oAnnot.TextPerimeter = p;
                }
            }

            public int Left { get { return _oAnnot.ClientRectangle.Left; } }

            public uint XColor
            {
                get { return DrawEngineAdapter.RgbFromColor(_oAnnot.XColor); }
                set { _oAnnot.XColor = DrawEngineAdapter.ColorFromRgb(value); }
            }

            public bool YVisible { get { return _oAnnot.YVisible; } set { _oAnnot.YVisible = value; } }
            public bool XYIsForeColor { get { return _oAnnot.XYIsForeColor; } set { _oAnnot.XYIsForeColor = value; } }
        }

        //-------------------------------------
        // DrawEngineAdapter::CMap
        public class CMap : TallalorTrace.IMap, TallalorTrace.Map
        {
            private DrawEngineCtl _oTrc;
            private Map _oMap;

            /// <summary>
            /// Waterfall/map wrapper; colour tables are converted to and from interface arrays with
            /// ArrayAs and ArrayToColors.
            /// </summary>
            public CMap(DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                _oMap = _oTrc.CMap;
            }
            public TallalorTrace.TrcMapColorType ColorType { get { return _oMap.ColorType; } set { _oMap.ColorType = value; } }
            public int FirstScan { get { return _oMap.FirstScan; } set { _oMap.FirstScan = value; } }
            public bool IsFirstScanFixed { get { return _oMap.IsFirstScanFixed; } set { _oMap.IsFirstScanFixed = value; } }
            /// <summary>
            /// Returns the user colour table in the VARTYPE the caller asks for; an unsupported
            /// code gives null.
            /// </summary>
            public object get_UserColorDataAs(short vtType)
            {
                return DrawEngineAdapter.ArrayAs(_oMap.UserColors, vtType);
            }
            /// <summary>
            /// Write-only: the value must be a double, float, int or object array of packed RGB
            /// values, or the user colours are cleared.
            /// </summary>
            public object UserColorData
            {
                set { _oMap.UserColors = DrawEngineAdapter.ArrayToColors(value as Array); }
            }

            public void Clear() { _oMap.Clear(); }
            public short Enhance { get { return _oMap.Enhance; } set { _oMap.Enhance = value; } }
            public TallalorTrace.TrcMapType Appearance { get { return _oMap.Appearance; } set { _oMap.Appearance = value; } }
            public bool IsHeightFixed { get { return _oMap.IsHeightFixed; } set { _oMap.IsHeightFixed = value; } }
            public short ColorCount { get { return _oMap.ColorCount; } set { _oMap.ColorCount = value; } }
            public uint MkrColor
            {
                get { return DrawEngineAdapter.RgbFromColor(_oMap.MkrColor); }
                set { _oMap.MkrColor = DrawEngineAdapter.ColorFromRgb(value); }
            }

            public double Height { get { return _oMap.Height; } set { _oMap.Height = value; } }
            public uint ScanColor
            {
                get { return DrawEngineAdapter.RgbFromColor(_oMap.ScanColor); }
                set { _oMap.ScanColor = DrawEngineAdapter.ColorFromRgb(value); }
            }

            public object get_ColorDataAs(short vtType)
            {
                return DrawEngineAdapter.ArrayAs(_oMap.Colors, vtType);
            }

            public int MaxScans { get { return _oMap.MaxScans; } set { _oMap.MaxScans = value; } }
            public int LastScan { get { return _oMap.LastScan; } set { _oMap.LastScan = value; } }
            public bool IsScanSelect { get { return _oMap.IsScanSelect; } set { _oMap.IsScanSelect = value; } }
            public double Threshold { get { return _oMap.Threshold; } set { _oMap.Threshold = value; } }
            public uint get_ColorAt(int iColor)
            {
                return DrawEngineAdapter.RgbFromColor(_oMap.ColorAt(iColor));
            }
            public bool IsSumContinuous { get { return _oMap.IsSumContinuous; } set { _oMap.IsSumContinuous = value; } }
            public bool IsSumScaleAuto { get { return _oMap.IsSumScaleAuto; } set { _oMap.IsSumScaleAuto = value; } }
            public int SumScaleMax { get { return _oMap.SumScaleMax; } set { _oMap.SumScaleMax = value; } }
            public int SumScaleMin { get { return _oMap.SumScaleMin; } set { _oMap.SumScaleMin = value; } }
            public void SumScaleMinMax(int min, int max) { _oMap.SumScaleMinMax(min, max); }
            public short SumDataBytes { get { return _oMap.SumDataBytes; } set { _oMap.SumDataBytes = value; } }
            /// <summary>
            /// Not backed by the control; always reads 0.
            /// </summary>
            public int SumCount { get { return 0; } }
        }


        //----------------------------------
        // DrawEngineAdapter::CDataTrc

        public class CDataTrc : TallalorTrace.IDataTrc, TallalorTrace.DataTrc
        {
            private DrawEngineCtl _oTrc;
            private short _index;
            private Graph.DrawEngine.Wpf.Trace _oDataTrc;

            /// <summary>
            /// Binds to the control's trace at index when constructed; the index is not looked up
            /// again later.
            /// </summary>
            public CDataTrc(DrawEngineCtl oTrc, short index)
            {
                _index = index;
                _oTrc = oTrc;
                _oDataTrc = _oTrc.CData[_index];
            }


            public double XFirst { get { return _oDataTrc.XFirst; } set { _oDataTrc.XFirst = value; } }

            /// <summary>
            /// Limit and margin trace numbers are narrowed to short on read.
            /// </summary>
            public short LimTrcLower
            {
                get { return (short)_oDataTrc.AltLimitTraceLower; }
                set { _oDataTrc.AltLimitTraceLower = value; }
            }

            public int Count { get { return _oDataTrc.Count; } }

            public object DispRgnArr
            {
                get { return _oDataTrc.DispRegions; }
                set { _oDataTrc.DispRegions = DrawEngineAdapter.ToIntArray(value); }
            }

            public bool CanBeAutoScaled { get { return _oDataTrc.CanBeAutoScaled; } set { _oDataTrc.CanBeAutoScaled = value; } }

            public short MgnTrcUpper
            {
                get { return (short)_oDataTrc.MgnTraceUpper; }
                set { _oDataTrc.MgnTraceUpper = value; }
            }

            public void Clear() { _oDataTrc.Clear(); }

            public short MgnTrcLower
            {
                get { return (short)_oDataTrc.MgnTraceLower; }
                set { _oDataTrc.MgnTraceLower = value; }
            }

            public bool IsComplex { get { return _oDataTrc.IsComplex; } }
            public short LimTrcUpper
            {
                get { return (short)_oDataTrc.AltLimitTraceUpper; }
                set { _oDataTrc.AltLimitTraceUpper = value; }
            }

            public bool IsMinMax { get { return _oDataTrc.IsMinMax; } set { _oDataTrc.IsMinMax = value; } }
            public double XDelta { get { return _oDataTrc.XDelta; } set { _oDataTrc.XDelta = value; } }
            public object LimRgnArr
            {
                get { return _oDataTrc.AltRegions; }
                set { _oDataTrc.AltRegions = DrawEngineAdapter.ToIntArray(value); }
            }

            /// <summary>
            /// Same type dispatch as CData.DataSet, but every form, arrays included, writes to this
            /// wrapper's own trace.
            /// </summary>
            public void DataSet(object vData, bool bComplex, bool bX, int nCnt, int nOffset)
            {
                if (vData.GetType() == typeof(double[]))
                    _oDataTrc.DataSet((double[])vData, bComplex, bX, nCnt, nOffset);
                else if (vData.GetType() == typeof(float[]))
                    _oDataTrc.DataSet((float[])vData, bComplex, bX, nCnt, nOffset);
                else if (vData.GetType() == typeof(int[]))
                    _oDataTrc.DataSet((int[])vData, bComplex, bX, nCnt, nOffset);
                else if (vData.GetType() == typeof(short[]))
                    _oDataTrc.DataSet((short[])vData, bComplex, bX, nCnt, nOffset);
                else if (vData.GetType() == typeof(int) || vData.GetType() == typeof(long))
                {
                    // Element count behind the pointer, computed as in CData.DataSet; for example,
                    // nOffset 0, nCnt 50, real values without X gives 50.
                    int cnt = nOffset + nCnt * ((bComplex ? 2 : 1) + (bX ? 1 : 0));
                    IntPtr ptr;
                    if (vData.GetType() == typeof(long))
                        ptr = new IntPtr((long)vData);
                    else
                        ptr = new IntPtr((int)vData);
                    _oDataTrc.DataSet(ptr, cnt, bComplex, bX, nCnt, nOffset);
                }
            }

            public void DataXYSet(object vX, object vYReal, object vYImag, int nCnt, int nOffset)
            {
                if (vYReal.GetType() == typeof(double[]))
                    _oDataTrc.DataXYSet((double[])vX, (double[])vYReal, (double[])vYImag, nCnt, nOffset);
                else if (vYReal.GetType() == typeof(float[]))
                    _oDataTrc.DataXYSet((double[])vX, (float[])vYReal, (float[])vYImag, nCnt, nOffset);
            }

            public object MgnRgnArr
            {
                get { return _oDataTrc.MgnRegions; }
                set { _oDataTrc.MgnRegions = DrawEngineAdapter.ToIntArray(value); }
            }

            public int SegCount { get { return _oDataTrc.SegCount; } set { _oDataTrc.SegCount = value; } }
            public bool IsXScaled { get { return _oDataTrc.IsXScaled; } }
            public int CordMask { get { return _oDataTrc.CordMask; } set { _oDataTrc.CordMask = value; } }
            public bool IsX { get { return _oDataTrc.IsX; } }
            /// <summary>
            /// Scroll-mode data is not supported; the call does nothing.
            /// </summary>
            public void DataXScrollSet(object vData, bool bComplex, bool bX, int nCnt, bool bScroll)
            {
            }

            // No framework support...
            public int PeakOffset
            {
                get { return 0; }
                set { }
            }

            // No framework support
            public int NumTimeSegs
            {
                get { return 0; }
                set { }
            }
            public double TimeSegXDelta
            {
                get { return 0; }
                set { }
            }
        }


        //--------------------------------
        // DrawEngineAdapter::CMarkers

        public class CMarkers : TallalorTrace.IMarkers, IEnumerable, TallalorTrace.Markers
        {
            private DrawEngineCtl _oTrc;
            private CMarker[] _oMarkerArr;
            private Markers _oMarkers;

            /// <summary>
            /// Builds the marker wrappers straight away from the control's current marker count.
            /// </summary>
            public CMarkers(DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                _oMarkers = _oTrc.CMarkers;
                MarkerCountChanged();
            }

            // Temp fix to update _oMarkerArr with a member for each Marker in the underlying Markers object
            public void MarkerCountChanged()
            {
                // Same reconciliation as CData.TraceCountChanged, applied to markers. This class
                // has no setter that calls it, so code that changes the control's marker count
                // must call this method afterwards, or the indexer and enumerator keep the old
                // count.
                if (_oMarkers.Count == 0 && _oMarkerArr == null)
                    return;
                if (_oMarkerArr != null && _oMarkers.Count == _oMarkerArr.Length)
                    return;
                CMarker[] markers = null;
                if (_oMarkers.Count > 0)
                    markers = new CMarker[_oMarkers.Count];
                int lengthOld = _oMarkerArr == null ? 0 : _oMarkerArr.Length;
                int lengthNew = markers == null ? 0 : markers.Length;
                int lengthMin = Math.Min(lengthNew, lengthOld);
                for (int i = 0; i < lengthMin; i++)
                    markers[i] = _oMarkerArr[i];
                for (int i = lengthMin; i < lengthOld; i++)
                    _oMarkerArr[i] = null;
                for (int i = lengthMin; i < lengthNew; i++)
                    markers[i] = new CMarker(_oTrc, (short) i);
                _oMarkerArr = markers;
            }

            /// <summary>
            /// Enumerates the marker wrappers; with no markers the array is null.
            /// </summary>
            public IEnumerator GetEnumerator() { return _oMarkerArr.GetEnumerator(); }

            public TallalorTrace.Marker this[short inx]
            {
                get
                {
                    return _oMarkerArr[inx];
                }
            }

            public short Count
            {
                get { return (short) _oMarkers.Count; }
            }

            public bool IsAnnotVisible { get { return _oMarkers.IsAnnotVisible; } set { _oMarkers.IsAnnotVisible = value; } }
            public bool IsBarConsolidate { get { return _oMarkers.IsBarConsolidate; } set { _oMarkers.IsBarConsolidate = value; } }
            public bool IsMouseEnable { get { return _oMarkers.IsMouseEnable; } set { _oMarkers.IsMouseEnable = value; } }
            public bool IsKeyEnable { get { return _oMarkers.IsKeyEnable; } set { _oMarkers.IsKeyEnable = value; } }
            public float LineWidth { get { return _oMarkers.LineWidth; } set { _oMarkers.LineWidth = value; } }
            public short Active { get { return (short) _oMarkers.Active; } set { _oMarkers.Active = value; } }
            /// <summary>
            /// Write-only colour for all markers, converted from packed RGB.
            /// </summary>
            public uint Color { set { _oMarkers.Color = DrawEngineAdapter.ColorFromRgb(value); } }
        }

        //--------------------------------
        // DrawEngineAdapter::CMarker

        public class CMarker : TallalorTrace.IMarker, TallalorTrace.Marker
        {
            private DrawEngineCtl _oTrc;
            private short _index;
            private Marker _oMarker;
            
            /// <summary>
            /// Binds to the control's marker at index when constructed.
            /// </summary>
            public CMarker(DrawEngineCtl oTrc, short index)
            {
                _index = index;
                _oTrc = oTrc;
                _oMarker = _oTrc.CMarkers[_index];
            }

            public bool IsOnDataPoint { get { return _oMarker.IsOnDataPoint; } set { _oMarker.IsOnDataPoint = value; } }
            public double Seg { get { return _oMarker.Seg; } set { _oMarker.Seg = value; } }
            public void MoveTo(TallalorTrace.TrcMkrMove newVal) { _oMarker.MoveTo(newVal); }
            public bool Visible { get { return _oMarker.Visible; } set { _oMarker.Visible = value; } }
            public TallalorTrace.TrcMkrRef Reference { get { return _oMarker.Reference; } set { _oMarker.Reference = value; } }
            public int Position { get { return _oMarker.Position; } set { _oMarker.Position = value; } }
            public double Y { get { return _oMarker.Y; } set { _oMarker.Y = value; } }
            public double YCustom { get { return _oMarker.YCustom; } set { _oMarker.YCustom = value; } }
            /// <summary>
            /// Pixel size values are narrowed to short.
            /// </summary>
            public short PixWide { get { return (short)_oMarker.PixWide; } }
            public short PixHeight { get { return (short)_oMarker.PixHeight; } }
            public short PixYOffset { get { return (short)_oMarker.PixYOffset; } }
            public int PixY { get { return _oMarker.Location.Y; } }
            public int PixX { get { return _oMarker.Location.X; } }
            public double ScanTime { get { return _oMarker.ScanTime; } set { _oMarker.ScanTime = value; } }
            public TallalorTrace.TrcMkrShape ShapeType { get { return _oMarker.Shape; } set { _oMarker.Shape = value; } }
            public uint Color
            {
                get { return DrawEngineAdapter.RgbFromColor(_oMarker.Color); }
                set { _oMarker.Color = DrawEngineAdapter.ColorFromRgb(value); }
            }
            public bool IsTrackPeak { get { return _oMarker.IsTrackPeak; } set { _oMarker.IsTrackPeak = value; } }
            public double Z { get { return _oMarker.Z; } set { _oMarker.Z = value; } }
            public double X { get { return _oMarker.X; } set { _oMarker.X = value; } }
            public bool IsSetZDelayed { get { return _oMarker.IsSetZDelayed; } }
            public string Text { get { return _oMarker.Text; } set { _oMarker.Text = value; } }
        }

        //--------------------------------
        // DrawEngineAdapter::CScale
        public class CScale : TallalorTrace.IScale, TallalorTrace.Scale
        {
            private DrawEngineCtl _oTrc;
            private Scale _oScale;
            private CScaleInfo _oScaleInfo;
            private CScaleConvert _oScaleConvert;

            /// <summary>
            /// Builds its info and convert helpers once; the Info and Convert properties return
            /// these same instances each time.
            /// </summary>
            public CScale(DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                _oScale = _oTrc.CScale;
                _oScaleInfo = new CScaleInfo(_oTrc);
                _oScaleConvert = new CScaleConvert(_oTrc);
            }

            public double YScaleFactor { get { return _oScale.YScaleFactor; } set { _oScale.YScaleFactor = value; } }
            public TallalorTrace.TrcXCoord XCoordinate { get { return _oScale.XCoordinate; } set { _oScale.XCoordinate = value; } }
            /// <summary>
            /// The Z limits are stored in the control's XData range, while XMax and XMin are the
            /// axis limits.
            /// </summary>
            public double ZMax { get { return _oScale.XDataMax; } set { _oScale.XDataMax = value; } }
            public double PhaseOffset { get { return _oScale.PhaseOffset; } set { _oScale.PhaseOffset = value; } }
            public double PhaseCenter { get { return _oScale.PhaseCenter; } set { _oScale.PhaseCenter = value; } }
            public bool IsAvgCalc { get { return _oScale.IsAvgCalc; } set { _oScale.IsAvgCalc = value; } }
            public TallalorTrace.ScaleInfo Info { get { return _oScaleInfo; } }
            public float EyeLength { get { return _oScale.EyeLength; } set { _oScale.EyeLength = value; } }
            public TallalorTrace.TrcSclLimit LimitData { get { return _oScale.LimitData; } set { _oScale.LimitData = value; } }
            public double XMax { get { return _oScale.XAxisMax; } set { _oScale.XAxisMax = value; } }
            public float AperturePct { get { return _oScale.AperturePct; } set { _oScale.AperturePct = value; } }
            public TallalorTrace.TrcBaseType YBaseStyle { get { return _oScale.YBaseStyle; } set { _oScale.YBaseStyle = value; } }
            /// <summary>
            /// The XAxis-prefixed base, peak and style members share storage with their Y
            /// counterparts, so setting one changes both.
            /// </summary>
            public TallalorTrace.TrcBaseType XAxisBaseStyle
            {
                get { return _oScale.YBaseStyle; }
                set { _oScale.YBaseStyle = value; }
            }
            public double YMin { get { return _oScale.YMin; } set { _oScale.YMin = value; } }
            public TallalorTrace.TrcYCoord YCoordinate { get { return _oScale.YCoordinate; } set { _oScale.YCoordinate = value; } }
            /// <summary>
            /// Real and imaginary axis coordinates read as linear-left and ignore writes.
            /// </summary>
            public TallalorTrace.TrcAxisCoord YRealCoordinate
            {
                get { return TallalorTrace.TrcAxisCoord.TRC_ACOORD_LIN_LEFT; }
                set { }
            }
            public TallalorTrace.TrcAxisCoord YImagCoordinate
            {
                get { return TallalorTrace.TrcAxisCoord.TRC_ACOORD_LIN_LEFT; }
                set { }
            }
            public TallalorTrace.TrcYAxisStyle YStyle { get { return _oScale.YStyle; } set { _oScale.YStyle = value; } }
            public double XMin { get { return _oScale.XAxisMin; } set { _oScale.XAxisMin = value; } }
            public double PhaseWrap { get { return _oScale.PhaseWrap; } set { _oScale.PhaseWrap = value; } }
            public double PolarXCenter { get { return _oScale.PolarXCenter; } set { _oScale.PolarXCenter = value; } }
            public TallalorTrace.TrcXAxisStyle XStyle { get { return _oScale.XStyle; } set { _oScale.XStyle = value; } }

            public TallalorTrace.TrcCodeOrder CodeOrder { get { return _oScale.CodeOrder; } set { _oScale.CodeOrder = value; } }
            public double ZMin { get { return _oScale.XDataMin; } set { _oScale.XDataMin = value; } }
            public double YMax { get { return _oScale.YMax; } set { _oScale.YMax = value; } }
            public TallalorTrace.TrcPeakType YPeakStyle { get { return _oScale.YPeakStyle; } set { _oScale.YPeakStyle = value; } }
            public TallalorTrace.TrcPeakType XAxisPeakStyle
            {
                get { return _oScale.YPeakStyle; }
                set { _oScale.YPeakStyle = value; }
            }
            public double InputImpedance { get { return _oScale.InputImpedance; } set { _oScale.InputImpedance = value; } }
            public TallalorTrace.TrcYAxisStyle XAxisStyle
            {
                get { return _oScale.YxStyle; }
                set { _oScale.YxStyle = value; }
            }
            public TallalorTrace.TrcYAxisStyle YxStyle { get { return _oScale.YxStyle; } set { _oScale.YxStyle = value; } }
            public TallalorTrace.ScaleConvert Convert { get { return _oScaleConvert; } }

            /// <summary>
            /// Reads false; writes are ignored.
            /// </summary>
            public bool IsDbAutoAsPower { get { return false; } set { } }
        }

        public class CScaleInfo : TallalorTrace.IScaleInfo, TallalorTrace.ScaleInfo
        {
            private DrawEngineCtl _oTrc;
            private ScaleInfo _oScaleInfo;

            /// <summary>
            /// Reads the control's scale info; the X start and step values use trace 0.
            /// </summary>
            public CScaleInfo(DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                _oScaleInfo = _oTrc.CScale.CInfo;
            }

            public double XFirst { get { return _oScaleInfo.XFirst(0); } }
            public double get_AvgAt(int iPnt) { return _oScaleInfo.AvgAt(iPnt); }
            public int Count { get { return _oScaleInfo.Count; } }
            /// <summary>
            /// Asks the control for X values, Y values or both of trace 0, optionally scaled, and
            /// converts them to the requested VARTYPE. Requesting neither returns null without
            /// calling the control.
            /// </summary>
            public object get_DataAs(short vtType, bool bScale, bool bX, bool bY)
            {
                if (!bX && !bY)
                    return null;
                // Flags are combined, so bX and bY together request DPTYP_X | DPTYP_Y in a single
                // call.
                DataPartType dpt = 0;
                if (bX)
                    dpt |= DataPartType.DPTYP_X;
                if (bY)
                    dpt |= DataPartType.DPTYP_Y;
                return DrawEngineAdapter.ArrayAs(_oScaleInfo.Data(bScale, dpt, 0), vtType);
            }
            public double XMax { get { return _oScaleInfo.XAxisMax; } }
            public int AvgCount { get { return _oScaleInfo.AvgCount; } }
            public int DataOffset { get { return _oScaleInfo.DataOffset; } }
            public int CoordOffset { get { return _oScaleInfo.CoordOffset; } }
            public int ScanBottom { get { return _oScaleInfo.ScanBottom; } }
            public string YScalarUnit { get { return _oScaleInfo.YScalarUnit; } }
            /// <summary>
            /// XAxisScalarUnit, XAxisPeakUnit and the real and imaginary watts flags all return
            /// their Y counterparts.
            /// </summary>
            public string XAxisScalarUnit
            {
                get { return _oScaleInfo.YScalarUnit; }
            }
            public bool IsMap { get { return _oScaleInfo.IsMap; } }
            public bool IsDualY { get { return _oScaleInfo.IsDualY; } }
            public double XMin { get { return _oScaleInfo.XAxisMin; } }
            public int CoordTruncate { get { return _oScaleInfo.CoordTruncate; } }
            public bool IsYWatts
            {
                get { return _oScaleInfo.IsYWatts; }
            }
            public bool IsYRealWatts
            {
                get { return _oScaleInfo.IsYWatts; }
            }
            public bool IsYImagWatts
            {
                get { return _oScaleInfo.IsYWatts; }
            }
            public double XDelta { get { return _oScaleInfo.XDelta(0); } }
            public string YPeakUnit { get { return _oScaleInfo.YPeakUnit; } }
            public string XAxisPeakUnit
            {
                get { return _oScaleInfo.YPeakUnit; }
            }
            public int ScanCount { get { return _oScaleInfo.ScanCount; } }
        }

        public class CScaleConvert : TallalorTrace.IScaleConvert, TallalorTrace.ScaleConvert
        {
            private DrawEngineCtl _oTrc;
            private ScaleConvert _oScaleConvert;

            /// <summary>
            /// Coordinate conversions between data points, values, pixels and scans, all passed
            /// through to the control.
            /// </summary>
            public CScaleConvert(DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                _oScaleConvert = _oTrc.CScale.CConvert;
            }

            /// <summary>
            /// The interface passes trace then point; the control takes point then trace, so the
            /// arguments are swapped here.
            /// </summary>
            public double YAtTrcPnt(short iTrc, int iPnt) { return _oScaleConvert.YAtPnt(iPnt, iTrc); }
            public int PixAtY(double dY, bool bGridLimit) { return _oScaleConvert.PixAtY(dY, bGridLimit); }
            public double XAtPix(int iPix) { return _oScaleConvert.XAtPix(iPix); }
            public double YAtPix(int iPix) { return _oScaleConvert.YAtPix(iPix); }
            public double SegAtPnt(int iPnt) { return _oScaleConvert.SegAtPnt(iPnt); }
            public double YAtXYPix(int XPix, int YPix) { return _oScaleConvert.YAtXYPix(new Point(XPix, YPix)); }
            public int PntAtX(double dX) { return _oScaleConvert.PntAtX(dX); }
            public double CoordAtY(double dY) { return _oScaleConvert.CoordAtY(dY); }
            public double CoordAtX(double dX) { return _oScaleConvert.CoordAtX(dX); }
            public int PixAtScan(int iScan) { return _oScaleConvert.PixAtScan(iScan); }
            public double XAtXYPix(int XPix, int YPix) { return _oScaleConvert.XAtXYPix(new Point(XPix, YPix)); }
            /// <summary>
            /// Density queries are not supported and return 0.
            /// </summary>
            public double DensityAtXYPix(int XPix, int YPix)
            {
                // No support for density marker peak search of underlying layer.
                return 0;
            }

            public double DensityAtXY(double x, double y)
            {
                // No support for density marker peak search of underlying layer.
                return 0;
            }

            public int ScanAtPix(int YPix) { return _oScaleConvert.ScanAtPix(YPix); }
            public double YAtPnt(int iPnt) { return _oScaleConvert.YAtPnt(iPnt); }
            public double TimeAtScan(int iScan) { return _oScaleConvert.TimeAtScan(iScan); }
            public double ZAtPnt(int iPnt) { return _oScaleConvert.ZAtPnt(iPnt); }
            public double XAtPnt(int iPnt) { return _oScaleConvert.XAtPnt(iPnt); }
            public int PntAtXYPix(int XPix, int YPix) { return _oScaleConvert.PntAtXYPix(new Point(XPix, YPix)); }
            public int PntAtXYPix(Point pix, int iTrc) { return _oScaleConvert.PntAtXYPix(pix, iTrc); }
            public double YAtPnt(int iPnt, int iTrc) { return _oScaleConvert.YAtPnt(iPnt, iTrc); }
            public int PixAtX(double dX, bool bGridLimit) { return _oScaleConvert.PixAtX(dX, bGridLimit); }
        }

        //--------------------------------
        // DrawEngineAdapter::CDataScan

        // Recieves data request events by substituting an adapter object for the Container object internally
        public class CDataScan : IDataScan, IDisposable
        {
            private DrawEngineCtl _oTrc;
            private TallalorTrace.IDataScan _oIfcDataScan;

            /// <summary>
            /// Registers itself as the control's DataScan at construction, so the control starts
            /// requesting scan data from this object at once.
            /// </summary>
            public CDataScan(DrawEngineCtl oTrc, TallalorTrace.IDataScan oIfcDataScan)
            {
                _oTrc = oTrc;
                _oIfcDataScan = oIfcDataScan;
                oTrc.DataScan = this;
            }

            /// <summary>
            /// Detaches from the control and drops both references; the null test makes a second
            /// Dispose a no-op.
            /// </summary>
            public void Dispose()
            {
                if (_oTrc != null)
                {
                    _oTrc.DataScan = null;
                    _oTrc = null;
                    _oIfcDataScan = null;
                    GC.SuppressFinalize(this);
                }
            }

            /// <summary>
            /// Each forwarding member catches any exception from the client and returns 0, or null
            /// for arrays. After Dispose the client reference is null, so calls also end up
            /// returning 0 or null.
            /// </summary>
            public int ScanId
            {
                get
                {
                    try
                    {
                        return _oIfcDataScan.ScanId;
                    }
                    catch { }
                    return 0;
                }
            }

            public int ScanAtTime(double timeSec)
            {
                try
                {
                    return _oIfcDataScan.get_ScanAtTime(timeSec);
                }
                catch { }
                return 0;
            }

            public int ScanAtId(int iScanId)
            {
                try
                {
                    return _oIfcDataScan.get_ScanAtId(iScanId);
                }
                catch { }
                return 0;
            }

            public int Scans
            {
                get
                {
                    try
                    {
                        return _oIfcDataScan.Scans;
                    }
                    catch { }
                    return 0;
                }
            }

            public int ScanAtTimeNear(double timeSec, int scanFirst, int scanLast, int scanNear)
            {
                try
                {
                    return _oIfcDataScan.get_ScanAtTimeNear(timeSec, scanFirst, scanLast, scanNear);
                }
                catch { }
                return 0;
            }

            /// <summary>
            /// Returns the time covered from scan iScan to scan iScan+nScans-1 within the available
            /// scans. With times 10, 20, 30, 40, 50 and iScan 0, nScans 5 the result is 50 - 10 =
            /// 40; a single scan gives 0.
            /// </summary>
            public double DurationScans(int iScan, int nScans)
            {
                // Duplicates _oIfcDataScan.DurationScans
                int numScans = Scans;
                // No scans, including when the client call failed, gives a duration of 0.
                if (numScans < 1)
                    return 0;
                if (iScan > numScans - 1)
                    iScan = numScans - 1;
                if (iScan < 0)
                    iScan = 0;
                // Clamps the range into the available scans: with 10 scans, iScan 8 and nScans 5
                // become scans 8 and 9 only.
                if (nScans > numScans - iScan)
                    nScans = numScans - iScan;
                if (nScans < 0)
                    nScans = 0;

                // dTimeSinceLastRollover marks where the current run of rising times began, and
                // dTimeSpansRollover adds up the lengths of finished runs.
                double dPrevTimeKeeper = 0;
                double dTimeSpansRollover = 0;
                double dTime = TimeAtScan(iScan);
                double dTimeSinceLastRollover = dTime;
                // Trace with times 10, 20, 30, 5, 15: the run 10 to 30 adds 20 when time drops to
                // 5, and the final run 5 to 15 adds 10, giving 30. The jump across the rollover
                // itself is not counted.
                while ((--nScans) >= 0)
                {
                    // ROLLOVER issue handling
                    dPrevTimeKeeper = dTime;
                    dTime = TimeAtScan(iScan);

                    // Data rollover, i.e.: time moves backwards, the moment the time
                    // moves backwards, finish attributing the previous portion to its sum
                    // and start counting towards this portion. Continue accumulating without
                    // this branching until time moves backwards again
                    if (dTime < dPrevTimeKeeper)
                    {
                        dTimeSpansRollover += (dPrevTimeKeeper - dTimeSinceLastRollover);
                        dTimeSinceLastRollover = dTime;
                    }
                    iScan++;
                }

                // Closes the last run; if there was no rollover this is simply the last time minus
                // the first.
                dTimeSpansRollover += (dTime - dTimeSinceLastRollover);
                double result = dTimeSpansRollover;
                return result;
            }

            public Array DataAtScan(int iScan)
            {
                try
                {
                    return _oIfcDataScan.get_DataAtScan(iScan) as Array;
                }
                catch { }
                return null;
            }

            public int Scan
            {
                get
                {
                    try
                    {
                        return _oIfcDataScan.Scan;
                    }
                    catch { }
                    return 0;
                }
            }

            public double TimeAtScan(int iScan)
            {
                try
                {
                    return _oIfcDataScan.get_TimeAtScan(iScan);
                }
                catch { }
                return 0;
            }

            /// <summary>
            /// On failure the return is 0 and dDuration keeps whatever the client wrote before
            /// throwing.
            /// </summary>
            public int ScanAtDuration(ref double dDuration, int iScan, int nMaxScans)
            {
                try
                {
                    return _oIfcDataScan.ScanAtDuration(ref dDuration, iScan, nMaxScans);
                }
                catch { }
                return 0;
            }
        }

        //--------------------------------
        // DrawEngineAdapter::CFont
        public class CFont : IFontDisp
        {
            private short _charset;
            private bool _underline;
            private bool _italic;
            private bool _strikethrough;
            private short _weight;
            private decimal _size;
            private string _name;
            private bool _bold;

            /// <summary>
            /// Builds a GDI+ font from an IFontDisp. Only the Bold flag decides boldness; Weight
            /// adds FontStyle.Regular, which is the zero flag, so it leaves the style unchanged.
            /// </summary>
            public static System.Drawing.Font CreateFrom(IFontDisp oFont)
            {
                FontStyle fs = FontStyle.Regular;
                if (oFont.Underline)
                    fs |= FontStyle.Underline;
                if (oFont.Italic)
                    fs |= FontStyle.Italic;
                if (oFont.Strikethrough)
                    fs |= FontStyle.Strikeout;
                if (oFont.Bold)
                    fs |= FontStyle.Bold;
                else if (oFont.Weight >= 400)
                    fs |= FontStyle.Regular;
                // Size is a decimal point size converted to float; the character set is not
                // carried over.
                return new System.Drawing.Font(oFont.Name, (float) (float) oFont.Size, fs);
            }

            /// <summary>
            /// Snapshot of a System.Drawing.Font; later changes to that font appear only after
            /// FromFont is called again, as the Font getter does.
            /// </summary>
            public CFont(System.Drawing.Font oFont)
            {
                FromFont(oFont);
            }

            /// <summary>
            /// Copies name, point size, GDI character set and style flags into the fields the
            /// IFontDisp members return.
            /// </summary>
            public void FromFont(System.Drawing.Font oFont)
            {
                _charset = oFont.GdiCharSet;
                _underline = (oFont.Style & FontStyle.Underline) == FontStyle.Underline;
                _italic = (oFont.Style & FontStyle.Italic) == FontStyle.Italic;
                _strikethrough = (oFont.Style & FontStyle.Strikeout) == FontStyle.Strikeout;
                // The weight starts at 100 and becomes 700 for bold. Because FontStyle.Regular is
                // 0, the else-if test below is true for every non-bold font, so Weight ends as 700
                // or 400.
                _weight = 100;
                _bold = false;
                if ((oFont.Style & FontStyle.Bold) == FontStyle.Bold)
                {
                    _weight = 700;
                    _bold = true;
                }
                else if ((oFont.Style & FontStyle.Regular) == 0)
                {
                    _weight = 400;
                }
                // SizeInPoints is used so that fonts created in other units still report points.
                _size = (decimal) oFont.SizeInPoints;
                _name = oFont.Name;
            }

            #region IFontDisp Members

            public short Charset
            {
                get { return _charset; }
                set { _charset = value; }
            }

            public bool Underline
            {
                get { return _underline; }
                set { _underline = value; }
            }

            public bool Italic
            {
                get { return _italic; }
                set { _italic = value; }
            }

            public bool Strikethrough
            {
                get { return _strikethrough; }
                set { _strikethrough = value; }
            }

            public short Weight
            {
                get { return _weight; }
                set { _weight = value; }
            }

            public decimal Size
            {
                get { return _size; }
                set { _size = value; }
            }

            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            public bool Bold
            {
                get { return _bold; }
                set { _bold = value; }
            }

            #endregion
        }
    }
}
