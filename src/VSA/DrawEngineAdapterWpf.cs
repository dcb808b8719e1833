/*
 * Wraps a WPF trace-drawing control (DrawEngineCtl) behind the TallalorTrace interfaces, so
 * callers written against those COM-style interfaces can drive it. The outer adapter builds one
 * wrapper per aspect (map, data, draw, grid, annotation, markers, scale) around the same control.
 * Each wrapper forwards its properties to the matching sub-object of the control and converts
 * between packed integer RGB values and WPF colors, between Int16 and int arrays, and between CR
 * LF joined text and string arrays. Assigning IfcTraceDraw subscribes the control's draw events
 * and forwards each one as a device-context callback, and assigning IfcDataScan registers a
 * CDataScan as the control's scan source. Dispose detaches both of these before it releases the
 * wrappers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using BriroDor.Common;
using TallalorTrace;

namespace BriroDor.Measurements.VSA
{
    /// <summary>
    /// The adapter holds one control and the seven wrappers built on it, plus the optional draw and
    /// scan receivers a caller assigns later; the wrappers and the adapter all reach the control
    /// through the same reference.
    /// </summary>
    public class DrawEngineAdapterWpf : VsaMeasInterfaceBase, ITraceThread, TraceThread, IDisposable
	{
        /// <summary>
        /// The control that every wrapper and forwarded call goes to; Dispose(bool) sets it to
        /// null, after which the forwarding members have no control to reach.
        /// </summary>
        private Graph.DrawEngine.Wpf.DrawEngineCtl _oTrc;
        private CMap _oMap;
        private CData _oData;
        private CDraw _oDraw;
        private CGrid _oGrid;
        private CAnnotation _oAnnot;
        private CMarkers _oMarkers;
        private CScale _oScale;
        /// <summary>
        /// Exists only while IfcDataScan is non-null; it is disposed when that property is replaced
        /// or cleared.
        /// </summary>
        private CDataScan _oDataScan;
        /// <summary>
        /// Receiver of the draw callbacks; while it is non-null the five draw events are
        /// subscribed.
        /// </summary>
        private ITraceDraw _oIfcTraceDraw;
        /// <summary>
        /// Set from the same value as IfcTraceDraw when that value also implements ITraceDraw2;
        /// while it is non-null the two marker-index events are subscribed.
        /// </summary>
        private ITraceDraw2 _oIfcTraceDraw2;
        private IDataScan _oIfcDataScan;
        /// <summary>
        /// Remembers the wrapper passed to CtlBelow, because the control stores only the other
        /// DrawEngineCtl and the getter must hand back the TraceThread object.
        /// </summary>
        private TraceThread _oCtlBelow;
        /// <summary>
        /// Remembers the wrapper passed to IfcMarkerLink, for the same reason as _oCtlBelow.
        /// </summary>
        private IMarkerLink _oMarkerLink;

        /// <summary>
        /// Both constructors build the same seven wrappers around oTrc and differ only in the
        /// measurement type whose ScpiName goes to the base class; the draw receivers, the scan
        /// source and both links stay null until assigned.
        /// </summary>
        public DrawEngineAdapterWpf(Graph.DrawEngine.Wpf.DrawEngineCtl oTrc, IVsaMeasurementBase oMeas) : base(oMeas.ScpiName)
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

        public DrawEngineAdapterWpf(Graph.DrawEngine.Wpf.DrawEngineCtl oTrc, VsaMeasurementBaseEx oMeas)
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
        /// Returns the value as float[] only when it is a non-empty float[]; null, any other type
        /// or an empty array yields null, so the property setters that use it pass null to the
        /// control in those cases.
        /// </summary>
        public static float[] ToFloatArray(object value)
        {
            float[] values = value as float[];
            if ((values == null) || (values.Length == 0))
                return null;
            return values;
        }

        /// <summary>
        /// Same rule as ToFloatArray for short[]; for example an int[] passed here gives null, not
        /// a converted array.
        /// </summary>
        public static short[] ToShortArray(object value)
        {
            short[] values = value as short[];
            if ((values == null) || (values.Length == 0))
                return null;
            return values;
        }

        /// <summary>
        /// Same rule as ToFloatArray for int[]; a short[] or a packed-color uint[] passed here
        /// gives null.
        /// </summary>
        public static int[] ToIntArray(object value)
        {
            int[] values = value as int[];
            if ((values == null) || (values.Length == 0))
                return null;
            return values;
        }


        #region ITraceDraw2
        public Graph.DrawEngine.Wpf.DrawEngineCtl Control { get { return _oTrc; } }
        public TallalorTrace.Data Data { get { return _oData; } }
        public TallalorTrace.Markers Markers { get { return _oMarkers; } }
        public void CtlBelowClear() { _oTrc.CtlBelowClear(); }
        public TallalorTrace.ScaleInfo ScaleInfo { get { return _oScale.Info; } }
        public bool IsWindowVisible { get { return _oTrc.IsVisible; } }
        public bool IsEnabled { get { return _oTrc.IsWindowEnabled; } set { _oTrc.IsWindowEnabled = value; } }
        public int ModuleInstance { get { return 0; } }//Not used in WPF
        public int DrawMutex { get { return _oTrc.DrawMutex; } }
        public string DebugName { get { return _oTrc.DebugName; } set { _oTrc.DebugName = value; } }
        public ITraceDraw2 IfcTraceDraw2 { get { return _oIfcTraceDraw2; } }
        /// <summary>
        /// Swapping the callback receiver detaches the handlers for the old value before attaching
        /// them for the new one, so each event has at most one adapter handler; setting null leaves
        /// all seven events detached.
        /// </summary>
        public ITraceDraw IfcTraceDraw
        {
            get { return _oIfcTraceDraw; }
            set
            {
                if (_oIfcTraceDraw != null)
                {
                    // Removal comes before _oIfcTraceDraw is overwritten, so assigning the same
                    // receiver twice does not subscribe a handler twice, which would make each
                    // callback run twice per draw.
                    _oTrc.DrawAfterBackground -= _oTrc_DrawAfterBackground;
                    _oTrc.DrawBeforeBackground -= _oTrc_DrawBeforeBackground;
                    _oTrc.DrawBeforeMarker -= _oTrc_DrawBeforeMarker;
                    _oTrc.DrawAfterMarker -= _oTrc_DrawAfterMarker;
                    _oTrc.DrawAfterData -= _oTrc_DrawAfterData;
                }
                // Tested on the previous ITraceDraw2 value, since _oIfcTraceDraw2 is only updated
                // further down in this setter.
                if (_oIfcTraceDraw2 != null)
                {
                    _oTrc.DrawAfterMarkerInx -= _oTrc_DrawAfterMarkerInx;
                    _oTrc.DrawBeforeMarkerInx -= _oTrc_DrawBeforeMarkerInx;
                }
                _oIfcTraceDraw = value;
                if (_oIfcTraceDraw != null)
                {
                    _oTrc.DrawAfterBackground += _oTrc_DrawAfterBackground;
                    _oTrc.DrawBeforeBackground += _oTrc_DrawBeforeBackground;
                    _oTrc.DrawBeforeMarker += _oTrc_DrawBeforeMarker;
                    _oTrc.DrawAfterMarker += _oTrc_DrawAfterMarker;
                    _oTrc.DrawAfterData += _oTrc_DrawAfterData;
                }
                // The marker-index events are subscribed only when the new object also implements
                // ITraceDraw2; for example assigning a plain ITraceDraw leaves _oIfcTraceDraw2
                // null and the two index handlers unhooked.
                _oIfcTraceDraw2 = value as ITraceDraw2;
                if (_oIfcTraceDraw2 != null)
                {
                    _oTrc.DrawAfterMarkerInx += _oTrc_DrawAfterMarkerInx;
                    _oTrc.DrawBeforeMarkerInx += _oTrc_DrawBeforeMarkerInx;
                }
            }
        }
        /// <summary>
        /// True when the control has no trace stacked above it.
        /// </summary>
        public bool IsTopWindow { get { return (_oTrc.TraceAbove == null); } }
        public TallalorTrace.Scale Scale { get { return _oScale; } }
        /// <summary>
        /// Replacing the scan source disposes the old CDataScan first, because its Dispose sets the
        /// control's DataScan to null; if the new one were created first, that clear would undo the
        /// registration the CDataScan constructor makes.
        /// </summary>
        public IDataScan IfcDataScan
        {
            get { return _oIfcDataScan; }
            set
            {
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
        /// <summary>
        /// Unlike the other forwarders, this setter does nothing on a disposed adapter, where _oTrc
        /// is null.
        /// </summary>
        public bool IsRefreshOnChanged { get { return _oTrc.IsRefreshOnChanged; } set { if (_oTrc != null) _oTrc.IsRefreshOnChanged = value; } }
        /// <summary>
        /// Links this control to the control of another adapter; anything that is not a
        /// DrawEngineAdapterWpf, null included, clears the link on the control and the cached
        /// wrapper alike.
        /// </summary>
        public TraceThread CtlBelow
        {
            get 
            {
                // If the control's link was cleared elsewhere, the cached wrapper is dropped too,
                // so the getter does not report a neighbour the control no longer has.
                if (_oTrc.CtlBelow == null)
                    _oCtlBelow = null;
                return _oCtlBelow; 
            }
            set 
            {
                _oCtlBelow = value;
                DrawEngineAdapterWpf adapter = value as DrawEngineAdapterWpf;
                if (adapter == null)
                {
                    _oCtlBelow = null;
                    _oTrc.CtlBelow = null;
                }
                else
                    _oTrc.CtlBelow = adapter.Control;
            }
        }

        public bool IsTopWindowVisible { get { return _oTrc.IsTopWindowVisible; } }
        /// <summary>
        /// Follows the same scheme as CtlBelow, but the other adapter's control is cast to the
        /// control library's IMarkerLink, which throws InvalidCastException if that control does
        /// not implement it.
        /// </summary>
        public IMarkerLink IfcMarkerLink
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
                DrawEngineAdapterWpf adapter = value as DrawEngineAdapterWpf;
                if (adapter == null)
                {
                    _oMarkerLink = null;
                    _oTrc.MarkerLink = null;
                }
                else
                    _oTrc.MarkerLink = (Graph.DrawEngine.Wpf.IMarkerLink)adapter.Control;
            }
        }
        public TallalorTrace.Annotation Annotation { get { return _oAnnot; } }
        public int HWND { get { return 0; } } // Not used in WPF.
        public TallalorTrace.Map Map { get { return _oMap; } }
        public void Refresh(TrcRefreshType eRefresh) { _oTrc.Refresh(eRefresh); }
        public TallalorTrace.ScaleConvert ScaleConvert { get { return _oScale.Convert; } }
        public bool IsChanged { get { return _oTrc.IsChanged; } set { _oTrc.IsChanged = value; } }
        public void RefreshIfChanged() { _oTrc.RefreshIfChanged(); }
        public int DebugMode { get { return _oTrc.DebugMask; } set { _oTrc.DebugMask = value; } }
        public TallalorTrace.Grid Grid { get { return _oGrid; } }
        public TallalorTrace.Draw Draw { get { return _oDraw; } }
        /// <summary>
        /// Returns the previous setting so a caller can switch refresh off for a batch of changes
        /// and restore it afterwards, for example var old = SetRefreshOnChanged(false); then the
        /// changes; then SetRefreshOnChanged(old).
        /// </summary>
        public bool SetRefreshOnChanged(bool bRefresh) {
            var ret = _oTrc.IsRefreshOnChanged;
            _oTrc.IsRefreshOnChanged = bRefresh;
            return ret;
        }
        public int ScrollCountX { get { return _oTrc.ScrollCountX; } set { _oTrc.ScrollCountX = value; } }
        public int ScrollCountY { get { return _oTrc.ScrollCountY; } set { _oTrc.ScrollCountY = value; } }
        public int ScrollPageX { get { return _oTrc.ScrollPageX; } set { _oTrc.ScrollPageX = value; } }
        public int ScrollPageY { get { return _oTrc.ScrollPageY; } set { _oTrc.ScrollPageY = value; } }
        public int ScrollPosX { get { return _oTrc.ScrollPosX; } set { _oTrc.ScrollPosX = value; } }
        public int ScrollPosY { get { return _oTrc.ScrollPosY; } set { _oTrc.ScrollPosY = value; } }
        public void ScrollRefresh() { _oTrc.ScrollRefresh(); }
       
        #endregion
		#region Array Treatment
        /// <summary>
        /// Converts data into the element type a VARIANT type code asks for: VT_R8 returns the same
        /// array instance, VT_R4 narrows each value to float and VT_VARIANT boxes each double in an
        /// object[]. Any other code, or null data, gives null.
        /// </summary>
        public static Array ArrayAs(double[] data, short vtType)
        {
            if (data == null) return null;
            VarEnum type = (VarEnum)vtType;
            switch (type)
            {
                case VarEnum.VT_R8:
                    return data;
                case VarEnum.VT_R4:
                    float[] flt = new float[data.Length];
                    // Each value is rounded to the nearest float; magnitudes beyond float range
                    // become infinity.
                    for (int iInx = 0; iInx < data.Length; iInx++) flt[iInx] = (float)(data[iInx]);
                    return flt;
                case VarEnum.VT_VARIANT:
                    object[] obj = new Object[data.Length];
                    for (int iInx = 0; iInx < data.Length; iInx++) obj[iInx] = (object)(data[iInx]);
                    return obj;
            }
            return null;
        }

        /// <summary>
        /// Packs each color with RgbFromColor and stores the packed value in the element type named
        /// by vtType. Packed values never exceed 0xFFFFFF, which a float holds exactly, so the
        /// VT_R4 form keeps every color; pure blue becomes 16711680 in every form.
        /// </summary>
        public static Array ArrayAs(System.Windows.Media.Color[] data, short vtType)
        {
            if (data == null) return null;
            VarEnum type = (VarEnum)vtType;
            switch (type)
            {
                case VarEnum.VT_I4:
                    int[] intArr = new int[data.Length];
                    for (int iInx = 0; iInx < data.Length; iInx++) intArr[iInx] = (int)RgbFromColor(data[iInx]);
                    return intArr;
                case VarEnum.VT_R8:
                    double[] dblArr = new double[data.Length];
                    for (int iInx = 0; iInx < data.Length; iInx++) dblArr[iInx] = (int)RgbFromColor(data[iInx]);
                    return dblArr;
                case VarEnum.VT_R4:
                    float[] fltArr = new float[data.Length];
                    for (int iInx = 0; iInx < data.Length; iInx++) fltArr[iInx] = (int)RgbFromColor(data[iInx]);
                    return fltArr;
                case VarEnum.VT_VARIANT:
                    object[] objArr = new Object[data.Length];
                    // Each value is boxed as a double, not an int, so the object[] this produces
                    // matches what ArrayToColors expects when it unboxes the elements.
                    for (int iInx = 0; iInx < data.Length; iInx++) objArr[iInx] = (double)(int)RgbFromColor(data[iInx]);
                    return objArr;
            }
            return null;
        }

        /// <summary>
        /// Accepts exactly double[], float[], int[] or object[], tested by exact runtime type, and
        /// unpacks each value with ColorFromRgb; other array types return null. Floating values are
        /// rounded first, so 255.6 rounds to 256 = 0x000100, which unpacks to red 0, green 1, blue
        /// 0.
        /// </summary>
        public static System.Windows.Media.Color[] ArrayToColors(Array vData)
        {
            if (vData == null) return null;
            // The result array is allocated before the type tests, but an unsupported type still
            // returns null rather than this array.
            System.Windows.Media.Color[] clrs = new System.Windows.Media.Color[vData.Length];
            if (vData.GetType() == typeof(double[]))
            {
                double[] dbls = vData as double[];
                // Math.Round rounds half to even by default, so 2.5 becomes 2 and 3.5 becomes 4.
                for (int iInx = 0; iInx < dbls.Length; iInx++) clrs[iInx] = ColorFromRgb((int)(Math.Round(dbls[iInx])));
                return clrs;
            }
            if (vData.GetType() == typeof(float[]))
            {
                float[] flts = vData as float[];
                for (int iInx = 0; iInx < flts.Length; iInx++) clrs[iInx] = ColorFromRgb((int)(Math.Round(flts[iInx])));
                return clrs;
            }
            if (vData.GetType() == typeof(int[]))
            {
                int[] ints = vData as int[];
                for (int iInx = 0; iInx < ints.Length; iInx++) clrs[iInx] = ColorFromRgb(ints[iInx]);
                return clrs;
            }
            if (vData.GetType() == typeof(object[]))
            {
                object[] objs = vData as object[];
                // Each element must be a boxed double; a boxed int or float makes the unboxing
                // cast throw InvalidCastException.
                for (int iInx = 0; iInx < objs.Length; iInx++) clrs[iInx] = ColorFromRgb((int)(Math.Round((double)objs[iInx])));
                return clrs;
            }
            return null;
        }
        #endregion
        #region Color Treatment

        /// <summary>
        /// Packs red in the low byte, green in bits 8 to 15 and blue in bits 16 to 23, the GDI
        /// COLORREF layout; for example (0x12, 0x34, 0x56) gives 0x563412.
        /// </summary>
        private static uint UintFromRGB(byte r, byte g, byte b)
        {
            return ((uint)r) | (((uint)g) << 8) | (((uint)b) << 16);
        }
        /// <summary>
        /// Masks each channel with UintFromRGB and divides by the channel's unit value to shift it
        /// down. For 0x563412: red is 0x563412 &amp; 0xFF = 0x12, green is 0x3400 / 0x100 = 0x34,
        /// blue is 0x560000 / 0x10000 = 0x56. Bits above 23 are ignored, and Color.FromRgb always
        /// sets alpha to 255.
        /// </summary>
        public static System.Windows.Media.Color ColorFromRgb(uint rgbColor)
        {
            uint r = (rgbColor & UintFromRGB(255, 0, 0)) / (UintFromRGB(1, 0, 0));
            uint g = (rgbColor & UintFromRGB(0, 255, 0)) / (UintFromRGB(0, 1, 0));
            uint b = (rgbColor & UintFromRGB(0, 0, 255)) / (UintFromRGB(0, 0, 1));
            return System.Windows.Media.Color.FromRgb((byte)r, (byte)g, (byte)b);
        }
        /// <summary>
        /// Only a SolidColorBrush yields its color; a null brush or any other brush type returns
        /// black.
        /// </summary>
        public static System.Windows.Media.Color ColorOf(System.Windows.Media.Brush brush)
        {
            if ((brush != null) && (brush.GetType() == typeof(System.Windows.Media.SolidColorBrush)))
            {
                var solidBrush = brush as System.Windows.Media.SolidColorBrush;
                return solidBrush.Color;
            }
            return System.Windows.Media.Colors.Black;
        }
        public static uint RgbFromColor(System.Windows.Media.Color color)
        {
            return UintFromRGB(color.R, color.G, color.B);
        }
        /// <summary>
        /// No bits are lost in the cast, because packed values never exceed 0xFFFFFF and so the int
        /// is never negative.
        /// </summary>
        public static int IntRgbFromColor(System.Windows.Media.Color color)
        {
            return (int)RgbFromColor(color);
        }
        public static uint[] RgbFromColors(System.Windows.Media.Color[] colors)
        {
            if (colors == null)
                return null;
            uint[] rgbColors = new uint[colors.Length];
            for (int iInx = 0; iInx < colors.Length; iInx++)
            {
                rgbColors[iInx] = RgbFromColor(colors[iInx]);
            }
            return rgbColors;
        }
        public static int[] IntRgbFromColors(System.Windows.Media.Color[] colors)
        {
            if (colors == null)
                return null;
            int[] rgbColors = new int[colors.Length];
            for (int iInx = 0; iInx < colors.Length; iInx++)
            {
                rgbColors[iInx] = IntRgbFromColor(colors[iInx]);
            }
            return rgbColors;
        }
        /// <summary>
        /// A negative int is reinterpreted as a large uint, and only its low 24 bits count, so -1
        /// becomes white.
        /// </summary>
        public static System.Windows.Media.Color ColorFromRgb(int rgbColor)
        {
            return ColorFromRgb((UInt32)rgbColor);
        }
        /// <summary>
        /// Null in gives null out; otherwise each element is unpacked as ColorFromRgb(int) does it.
        /// </summary>
        public static System.Windows.Media.Color[] ColorsFromRgb(int[] rgbColors)
        {
            System.Windows.Media.Color[] colors = null;
            if (rgbColors != null)
            {
                colors = new System.Windows.Media.Color[rgbColors.Length];
                for (int iInx = 0; iInx < rgbColors.Length; iInx++)
                {
                    colors[iInx] = ColorFromRgb(rgbColors[iInx]);
                }
            }
            return colors;
        }
        #endregion

        #region Type Conversion
        /// <summary>
        /// Each int is narrowed by a plain cast, which in the default unchecked context keeps the
        /// low 16 bits; for example 70000 becomes 4464 and 40000 becomes -25536.
        /// </summary>
        public static short[] ShortFromInts(int[] values)
        {
            if (values == null)
                return null;
            short[] shorts = new short[values.Length];
            for (int iInx = 0; iInx < values.Length; iInx++)
            {
                shorts[iInx] = (short)values[iInx];
            }
            return shorts;
        }
        /// <summary>
        /// Reinterprets each uint as an int; packed RGB values stay positive, while values above
        /// int.MaxValue would come out negative.
        /// </summary>
        public static int[] IntFromRgbs(uint[] values)
        {
            if (values == null)
                return null;
            int[] shorts = new int[values.Length];
            for (int iInx = 0; iInx < values.Length; iInx++)
            {
                shorts[iInx] = (int)values[iInx];
            }
            return shorts;
        }
        public static int[] IntFromShorts(short[] values)
        {
            if (values == null)
                return null;
            int[] ints = new int[values.Length];
            for (int iInx = 0; iInx < values.Length; iInx++)
            {
                ints[iInx] = values[iInx];
            }
            return ints;
        }
        /// <summary>
        /// Joins the lines with CR LF, the inverse of StringsFromString; for example {"A","B"}
        /// becomes "A\r\nB". A null array makes string.Join throw ArgumentNullException.
        /// </summary>
        public static string StringFromStrings(string[] values)
        {
            return string.Join("\r\n", values);
        }
        /// <summary>
        /// Drops every LF, then splits on CR into at most 100 pieces, with the hundredth piece
        /// keeping the rest of the text. For example "A\r\nB" gives {"A","B"}, while "A\nB" with no
        /// CR gives the single line "AB". A null value throws NullReferenceException.
        /// </summary>
        public static string[] StringsFromString(string value)
        {
            return value.Replace("\n", "").Split("\r".ToCharArray(), 100);
        }
        #endregion

        #region Private Event Forwarding
        /// <summary>
        /// Every draw-event handler below takes the same steps: return at once when no receiver is
        /// set, take a device-context handle from the event's Graphics, pass it to the matching
        /// callback with the printing flag, then release the handle. Exceptions are caught, so none
        /// of them propagates out of the control's draw event.
        /// </summary>
        private void _oTrc_DrawAfterBackground(object sender, Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            if (_oIfcTraceDraw == null)
                return;
            // The handle starts at zero, so the release below runs only when GetHdc actually
            // returned one.
            IntPtr hdc = IntPtr.Zero;
            try
            {
                // hdc is assigned before ToInt32 and the callback run, so if either of them
                // throws, the handle is still released below.
                hdc = e.Graphics.GetHdc();
                // The same handle is passed for both device-context arguments, narrowed to 32 bits
                // by ToInt32.
                _oIfcTraceDraw.DrawBackground(hdc.ToInt32(), hdc.ToInt32(), e.Printing);
            }
            catch (Exception ex)
            {
                LogErrorMessage("DrawEngineAdapterWpf::DrawAfterBackground failure; {0}", ex.Message);
            }
            // The release sits outside the first try, so a failing callback does not skip it, and
            // it has its own try, so a failed release is contained as well.
            if (hdc != IntPtr.Zero)
            {
                try
                {
                    e.Graphics.ReleaseHdc(hdc);
                }
                catch (Exception ex)
                {
                    LogErrorMessage("DrawEngineAdapterWpf::DrawAfterBackground ReleaseHdc failure; {0}", ex.Message);
                }
            }
        }
        /// <summary>
        /// Runs the before-background callback, with the same handle lifecycle as
        /// _oTrc_DrawAfterBackground.
        /// </summary>
        private void _oTrc_DrawBeforeBackground(object sender, Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            if (_oIfcTraceDraw == null)
                return;
            IntPtr hdc = IntPtr.Zero;
            try
            {
                hdc = e.Graphics.GetHdc();
                _oIfcTraceDraw.DrawBeforeBackground(hdc.ToInt32(), hdc.ToInt32(), e.Printing);
            }
            catch (Exception ex)
            {
                LogErrorMessage("DrawEngineAdapterWpf::DrawBeforeBackground failure; {0}", ex.Message);
            }
            if (hdc != IntPtr.Zero)
            {
                try
                {
                    e.Graphics.ReleaseHdc(hdc);
                }
                catch (Exception ex)
                {
                    LogErrorMessage("DrawEngineAdapterWpf::DrawAfterBackground ReleaseHdc failure; {0}", ex.Message);
                }
            }
        }
        /// <summary>
        /// This handler is subscribed only while the receiver implements ITraceDraw2. It passes the
        /// event's marker index narrowed to Int16.
        /// </summary>
        private void _oTrc_DrawBeforeMarkerInx(object sender, Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            if (_oIfcTraceDraw2 == null)
                return;
            IntPtr hdc = IntPtr.Zero;
            try
            {
                hdc = e.Graphics.GetHdc();
                _oIfcTraceDraw2.DrawBeforeMarkerInx(hdc.ToInt32(), hdc.ToInt32(), e.Printing, (short)e.Index);
            }
            catch (Exception ex)
            {
                LogErrorMessage("DrawEngineAdapterWpf::DrawBeforeMarkerInx failure; {0}", ex.Message);
            }
            if (hdc != IntPtr.Zero)
            {
                try
                {
                    e.Graphics.ReleaseHdc(hdc);
                }
                catch (Exception ex)
                {
                    LogErrorMessage("DrawEngineAdapterWpf::DrawAfterBackground ReleaseHdc failure; {0}", ex.Message);
                }
            }
        }
        /// <summary>
        /// Forwards the after-marker event, with its marker index narrowed to Int16, to
        /// DrawMarkerInx; the handle is taken and released as in the other draw handlers.
        /// </summary>
        private void _oTrc_DrawAfterMarkerInx(object sender, Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            if (_oIfcTraceDraw2 == null)
                return;
            IntPtr hdc = IntPtr.Zero;
            try
            {
                hdc = e.Graphics.GetHdc();
                _oIfcTraceDraw2.DrawMarkerInx(hdc.ToInt32(), hdc.ToInt32(), e.Printing, (short)e.Index);
            }
            catch (Exception ex)
            {
                LogErrorMessage("DrawEngineAdapterWpf::DrawAfterMarkerInx failure; {0}", ex.Message);
            }
            if (hdc != IntPtr.Zero)
            {
                try
                {
                    e.Graphics.ReleaseHdc(hdc);
                }
                catch (Exception ex)
                {
                    LogErrorMessage("DrawEngineAdapterWpf::DrawAfterBackground ReleaseHdc failure; {0}", ex.Message);
                }
            }
        }
        /// <summary>
        /// Index-free before-marker callback for ITraceDraw receivers, using the same handle
        /// handling as the other draw handlers.
        /// </summary>
        private void _oTrc_DrawBeforeMarker(object sender, Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            if (_oIfcTraceDraw == null)
                return;
            IntPtr hdc = IntPtr.Zero;
            try
            {
                hdc = e.Graphics.GetHdc();
                _oIfcTraceDraw.DrawBeforeMarker(hdc.ToInt32(), hdc.ToInt32(), e.Printing);
            }
            catch (Exception ex)
            {
                LogErrorMessage("DrawEngineAdapterWpf::DrawBeforeMarker failure; {0}", ex.Message);
            }
            if (hdc != IntPtr.Zero)
            {
                try
                {
                    e.Graphics.ReleaseHdc(hdc);
                }
                catch (Exception ex)
                {
                    LogErrorMessage("DrawEngineAdapterWpf::DrawAfterBackground ReleaseHdc failure; {0}", ex.Message);
                }
            }
        }
        /// <summary>
        /// Index-free after-marker callback, forwarded to DrawMarker.
        /// </summary>
        private void _oTrc_DrawAfterMarker(object sender, Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            if (_oIfcTraceDraw == null)
                return;
            IntPtr hdc = IntPtr.Zero;
            try
            {
                hdc = e.Graphics.GetHdc();
                _oIfcTraceDraw.DrawMarker(hdc.ToInt32(), hdc.ToInt32(), e.Printing);
            }
            catch (Exception ex)
            {
                LogErrorMessage("DrawEngineAdapterWpf::DrawAfterMarker failure; {0}", ex.Message);
            }
            if (hdc != IntPtr.Zero)
            {
                try
                {
                    e.Graphics.ReleaseHdc(hdc);
                }
                catch (Exception ex)
                {
                    LogErrorMessage("DrawEngineAdapterWpf::DrawAfterBackground ReleaseHdc failure; {0}", ex.Message);
                }
            }
        }
        /// <summary>
        /// Forwards the after-data event to DrawData once the control has drawn the data.
        /// </summary>
        private void _oTrc_DrawAfterData(object sender, Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            if (_oIfcTraceDraw == null)
                return;
            IntPtr hdc = IntPtr.Zero;
            try
            {
                hdc = e.Graphics.GetHdc();
                _oIfcTraceDraw.DrawData(hdc.ToInt32(), hdc.ToInt32(), e.Printing);
            }
            catch (Exception ex)
            {
                LogErrorMessage("DrawEngineAdapterWpf::DrawAfterData failure; {0}", ex.Message);
            }
            if (hdc != IntPtr.Zero)
            {
                try
                {
                    e.Graphics.ReleaseHdc(hdc);
                }
                catch (Exception ex)
                {
                    LogErrorMessage("DrawEngineAdapterWpf::DrawAfterBackground ReleaseHdc failure; {0}", ex.Message);
                }
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases the wrappers through Dispose(true) and tells the garbage collector not to run a
        /// finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

		/// <summary>
		/// IfcTraceDraw and IfcDataScan are cleared through their setters, so the draw events are
		/// unsubscribed and the control's DataScan is cleared before the wrappers are disposed.
		/// Each wrapper is nulled after its disposal, so a second Dispose skips it.
		/// </summary>
		protected void Dispose(bool isDisposing)
		{
            if (isDisposing)
            {
                IfcTraceDraw = null;
                IfcDataScan = null;
                if (_oMap != null)
                {
                    _oMap.Dispose();
                    _oMap = null;
                }
                if (_oData != null)
                {
                    _oData.Dispose();
                    _oData = null;
                }
                if (_oDraw != null)
                {
                    _oDraw.Dispose();
                    _oDraw = null;
                }
                if (_oGrid != null)
                {
                    _oGrid.Dispose();
                    _oGrid = null;
                }
                if (_oAnnot != null)
                {
                    _oAnnot.Dispose();
                    _oAnnot = null;
                }
                if (_oMarkers != null)
                {
                    _oMarkers.Dispose();
                    _oMarkers = null;
                }
                if (_oScale != null)
                {
                    _oScale.Dispose();
                    _oScale = null;
                }
            }
            // Dropped even when isDisposing is false, so the adapter no longer refers to the
            // control.
            _oTrc = null;
		}

        private void LogErrorMessage(string format, params object[] args)
        {
        }
        #endregion

        #region CData
        /// <summary>
        /// Wraps the control's data object and keeps a parallel array of CDataTrc wrappers, one per
        /// trace. Its setters convert incoming object values into the typed arrays the control
        /// takes, and several members (Count, DispRgnArr, and the integer and pointer forms of
        /// DataSet) act on trace 0 only.
        /// </summary>
        public class CData : IData, TallalorTrace.Data, IDisposable
        {
            private Graph.DrawEngine.Wpf.DrawEngineCtl _oTrc;
            private CDataTrc[] _oDataTraces;
            private Graph.DrawEngine.Wpf.Data _oData;

            public CData(Graph.DrawEngine.Wpf.DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                // Fetched once; every member goes through this reference rather than re-reading
                // _oTrc.CData.
                _oData = _oTrc.CData;
                TraceCountChanged();
            }
            /// <summary>
            /// Resizes _oDataTraces to the control's trace count, keeping the wrappers whose
            /// indices remain and creating new ones for added indices. Growing from 3 to 5 keeps
            /// wrappers 0 to 2 and adds 3 and 4. Shrinking from 5 to 2 keeps 0 and 1 and clears
            /// slots 2 to 4 in the old array. A count of 0 leaves the array null.
            /// </summary>
            private void TraceCountChanged()
            {
                // There is nothing to do when there were and are no traces, or when the sizes
                // already match.
                if ((_oData.Count == 0) && (_oDataTraces == null))
                    return;
                if ((_oDataTraces != null) && (_oData.Count == _oDataTraces.Length))
                    return;
                CDataTrc[] oldDataTraces;
                oldDataTraces = _oDataTraces;
                CDataTrc[] newDataTraces = null;
                if (_oData.Count > 0)
                    newDataTraces = new CDataTrc[_oData.Count];

                int oldCount = (oldDataTraces == null) ? 0 : oldDataTraces.Length;
                int newCount = (newDataTraces == null) ? 0 : newDataTraces.Length;
                int copyCount = Math.Min(newCount, oldCount);
                for (int iInx = 0; iInx < copyCount; iInx++)
                {
                    newDataTraces[iInx] = oldDataTraces[iInx];
                }
                for (int iInx = copyCount; iInx < oldCount; iInx++)
                {
                    oldDataTraces[iInx] = null;
                }
                // for items betond count, create a new one to fill in the list.
                for (int iInx = copyCount; iInx < newCount; iInx++)
                {
                    // Each new wrapper binds to the trace the control holds at this index when the
                    // wrapper is created.
                    newDataTraces[iInx] = new CDataTrc(_oTrc, (Int16)iInx);
                }
                _oDataTraces = newDataTraces;
            }

            #region ITrcData Members
            public bool IsNewScan { get { return _oData.IsNewScan; } set { _oData.IsNewScan = value; } }
            public double XFirst { get { return _oData.XFirst; } set { _oData.XFirst = value; } }
            public bool IsDrawOnDataSet { get { return _oData.IsDrawOnDataSet; } set { _oData.IsDrawOnDataSet = value; } }
            public bool IsZoom { get { return _oData.IsZoom; } set { _oData.IsZoom = value; } }
            public double XGapWidth { get { return _oData.XGapWidth; } set { _oData.XGapWidth = value; } }
            public Int16 BarBase { get { return _oData.BarBase; } set { _oData.BarBase = value; } }
            public object SymStateArr { get { return _oData.SymStates; } set { _oData.SymStates = ToFloatArray(value); } }
            public double SegFirst { get { return _oData.SegFirst; } set { _oData.SegFirst = value; } }
            public object SymPilotArr { get { return _oData.SymPilots; } set { _oData.SymPilots = ToFloatArray(value); } }
            /// <summary>
            /// Writing TraceCount re-syncs the wrapper array at once. The count is read back from
            /// the control only here and in the constructor, so a count changed directly on the
            /// control reaches the indexer only after TraceCount is set.
            /// </summary>
            public Int16 TraceCount { get { return (Int16)_oData.Count; } set { _oData.Count = value; TraceCountChanged(); } }
            public double XOffset { get { return _oData.XOffset; } set { _oData.XOffset = value; } }
            /// <summary>
            /// Does nothing once Dispose has nulled _oData.
            /// </summary>
            public void Clear()
            {
                if (_oData != null)
                    _oData.Clear();
            }
            public Int16 XPointsPerSymbol { get { return _oData.XPointsPerSymbol; } set { _oData.XPointsPerSymbol = value; } }
            public Int16 get_BarAt(Int32 iPnt) { return _oData.BarAt(iPnt); }
            public Int16 PointsPerSymbol { get { return _oData.PointsPerSymbol; } set { _oData.PointsPerSymbol = value; } }
            public double XDelta { get { return _oData.XDelta; } set { _oData.XDelta = value; } }
            public bool IsMinMax { get { return _oData.IsMinMax; } set { _oData.IsMinMax = value; } }
            /// <summary>
            /// Chooses the overload by the runtime type of vYReal, double[] or float[], with X
            /// always cast to double[] and vYImag cast to the same type as vYReal; other Y types
            /// are ignored. vYReal must not be null, since GetType is called on it.
            /// </summary>
            public void DataXYSet(Object vX, Object vYReal, Object vYImag, Int32 nCnt, Int32 nOffset)
            {
                if (vYReal.GetType() == typeof(double[]))
                {
                    _oData.DataXYSet((double[])vX, (double[])vYReal, (double[])vYImag, nCnt, nOffset);
                    return;
                }
                if (vYReal.GetType() == typeof(float[]))
                {
                    _oData.DataXYSet((double[])vX, (float[])vYReal, (float[])vYImag, nCnt, nOffset);
                    return;
                }
            }
            public bool IsX { get { return _oData.IsX; } }
            public IEnumerator GetEnumerator() { return _oDataTraces.GetEnumerator(); }
            public double XBlankMax { get { return _oData.XBlankMax; } set { _oData.XBlankMax = value; } }
            /// <summary>
            /// Indexes the wrapper array directly, so inx must be below TraceCount.
            /// </summary>
            public TallalorTrace.DataTrc this[Int16 inx] { get { return _oDataTraces[inx]; } }
            public double SegDelta { get { return _oData.SegDelta; } set { _oData.SegDelta = value; } }
            /// <summary>
            /// An int or long value is taken as a native pointer to segment data: zero clears the
            /// segments, a long goes through SegsSet(IntPtr) and an int through the int overload.
            /// Any other value is treated as a short[] through ToShortArray, so a wrong type or an
            /// empty array sets Segs to null.
            /// </summary>
            public object SegArr
            {
                get { return _oData.Segs; }
                set
                {
                    if (value != null)
                    {
                        if (value.GetType() == typeof(int) || value.GetType() == typeof(long))
                        {
                            // Convert.ToInt64 lets a single zero test cover both a boxed int and a
                            // boxed long.
                            if (System.Convert.ToInt64(value) == 0)
                            {
                                _oData.Segs = null;
                                return;
                            }
                            if (value.GetType() == typeof(long))
                            {
                                _oData.SegsSet(new IntPtr((long)value));
                                return;
                            }
                            _oData.SegsSet((int)value);
                            return;
                        }
                    }
                    _oData.Segs = ToShortArray(value);
                }
            }

            /// <summary>
            /// Pointer-only form of SegArr with an explicit count: zero clears the segments, and a
            /// long or int becomes an IntPtr passed with nCnt. Null and every non-integer value,
            /// arrays included, leave the segments as they were.
            /// </summary>
            public void SegArrSet(object value, Int32 nCnt)
            {
                if (value != null)
                {
                    if (value.GetType() == typeof(int) || value.GetType() == typeof(long))
                    {
                        if (System.Convert.ToInt64(value) == 0)
                        {
                            _oData.Segs = null;
                            return;
                        }
                        if (value.GetType() == typeof(long))
                        {
                            _oData.SegsSet(new IntPtr((long)value), nCnt);
                            return;
                        }
                        _oData.SegsSet(new IntPtr((int)value), nCnt);
                    }
                }
            }

            /// <summary>
            /// Reports the point count of trace 0 only.
            /// </summary>
            public int Count { get { return _oData[0].Count; } }
            public string XUnit { get { return _oData.XUnit; } set { _oData.XUnit = value; } }
            /// <summary>
            /// Display regions are read and written on trace 0; ToIntArray turns anything but a
            /// non-empty int[] into null.
            /// </summary>
            public object DispRgnArr { get { return _oData[0].DispRegions; } set { _oData[0].DispRegions = ToIntArray(value); } }
            public double XBlankMin { get { return _oData.XBlankMin; } set { _oData.XBlankMin = value; } }
            public bool IsXBlank { get { return _oData.IsXBlank; } set { _oData.IsXBlank = value; } }
            public bool IsComplex { get { return _oData.IsComplex; } }
            public bool IsPower { get { return _oData.IsPower; } set { _oData.IsPower = value; } }
            public object BarArr { get { return _oData.Bars; } set { _oData.Bars = ToShortArray(value); } }
            private double[] AsDoubleArray(int[] src)
            {
                if (src == null)
                    return null;
                double[] values = new double[src.Length];
                for (int iInx = 0; iInx < src.Length; iInx++)
                {
                    values[iInx] = src[iInx];
                }
                return values;
            }
            private double[] AsDoubleArray(short[] src)
            {
                if (src == null)
                    return null;
                double[] values = new double[src.Length];
                for (int iInx = 0; iInx < src.Length; iInx++)
                {
                    values[iInx] = src[iInx];
                }
                return values;
            }
            /// <summary>
            /// Dispatches on the exact runtime type of vData. double[] and float[] go to the data
            /// object as a whole, while Int32[] and Int16[] go to trace 0. A boxed int or long is a
            /// native pointer, handed to trace 0 together with a size figure. Other types are
            /// ignored, and a null vData throws at GetType.
            /// </summary>
            public void DataSet(Object vData, bool bComplex, bool bX, Int32 nCnt, Int32 nOffset)
            {
                if (vData.GetType() == typeof(double[]))
                {
                    _oData.DataSet((double[])vData, bComplex, bX, nCnt, nOffset);
                    return;
                }
                if (vData.GetType() == typeof(float[]))
                {
                    _oData.DataSet((float[])vData, bComplex, bX, nCnt, nOffset);
                    return;
                }
                if (vData.GetType() == typeof(Int32[]))
                {
                    _oData[0].DataSet((Int32[])vData, bComplex, bX, nCnt, nOffset);
                    return;
                }
                if (vData.GetType() == typeof(Int16[]))
                {
                    _oData[0].DataSet((Int16[])vData, bComplex, bX, nCnt, nOffset);
                    return;
                }
                if (vData.GetType() == typeof(int) || vData.GetType() == typeof(long))
                {
                    // The size figure is nOffset plus nCnt times the values per point, where a
                    // point has one value, two if complex, plus one more if X is included; for
                    // example nCnt 100, complex with X and nOffset 0 gives 100 * (2 + 1) = 300.
                    Int32 nPtrBytes = nOffset + (nCnt * ((bComplex ? 2 : 1) + (bX ? 1 : 0)));
                    IntPtr nPtr;
                    // A boxed long is taken as a 64-bit address and a boxed int as a 32-bit one;
                    // either becomes the IntPtr passed on.
                    if (vData.GetType() == typeof(long))
                    {
                        nPtr = new IntPtr((long)vData);
                    }
                    else
                    {
                        nPtr = new IntPtr((int)vData);
                    }
                    _oData[0].DataSet(nPtr, nPtrBytes, bComplex, bX, nCnt, nOffset);
                }
            }
            public double XGapStart { get { return _oData.XGapStart; } set { _oData.XGapStart = value; } }
            public Int32 BarCount { get { return _oData.BarCount; } }
            public TrcCodeOrder CodeOrder { get { return _oData.CodeOrder; } set { _oData.CodeOrder = (TrcCodeOrder)value; } }
            public string YUnit { get { return _oData.YUnit; } set { _oData.YUnit = value; } }
            public bool YUnitAutoOff { get { return false; } set { } }
            public string YRealUnit { get { return _oData.YRealUnit; } set { _oData.YRealUnit = value; } }
            public string YImagUnit { get { return _oData.YImagUnit; } set { _oData.YImagUnit = value; } }
            public string SegUnit { get { return _oData.SegUnit; } set { _oData.SegUnit = value; } }
            public Int32 SegCount { get { return _oData.SegCount; } set { _oData.SegCount = value; } }
            public Int32 NumTimeSegs { get { return _oData.NumTimeSegs; } set { _oData.NumTimeSegs = value; } }
            public double TimeSegXDelta { get { return _oData.TimeSegXDelta; } set { _oData.TimeSegXDelta = value; } }
            public Int16 get_SegAt(Int32 iPnt) { return _oData.SegAt(iPnt); }
            public Int32 XScrollPoints { get { return 0; } set { } }
            public double XScrollWidth { get { return 0; } set { } }
            public bool IsXScrollWidth { get { return false; } set { } }
            public double SegOffset { get { return 0; } set {} }
            #endregion

            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }


		    /// <summary>
		    /// Disposes each trace wrapper only on an explicit dispose, then drops the control
		    /// references in either case.
		    /// </summary>
		    protected void Dispose(bool isDisposing)
		    {
                if (isDisposing && _oDataTraces != null)
                {
                    for (int iInx = 0; iInx < _oDataTraces.Length; iInx++)
                    {
                        CDataTrc trc = _oDataTraces[iInx];
                        if (trc != null)
                        {
                            trc.Dispose();
                            _oDataTraces[iInx] = null;
                        }
                    }
                }
                _oTrc = null;
                _oData = null;
		    }
            #endregion
        }
        #endregion

        #region CDraw
        /// <summary>
        /// Forwards drawing options. The single-value properties (GraphType, Color, LineWidth) read
        /// element 0 of the control's per-trace arrays and write a one-element array. The Arr
        /// properties convert whole arrays of packed RGB ints to and from WPF colors.
        /// </summary>
        public class CDraw : IDraw, TallalorTrace.Draw, IDisposable
        {
            private Graph.DrawEngine.Wpf.DrawEngineCtl _oTrc;
            private Graph.DrawEngine.Wpf.Draw _oDraw;
            public CDraw(Graph.DrawEngine.Wpf.DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                _oDraw = _oTrc.CDraw;
            }
            /// <summary>
            /// Setting GraphType replaces the control's whole GraphType array with a single
            /// element, so a three-entry array becomes one entry.
            /// </summary>
            public TrcGraphType GraphType { get { return (TrcGraphType)_oDraw.GraphType[0]; } set { _oDraw.GraphType = new Graph.DrawEngine.Wpf.GraphDrawType[] { (Graph.DrawEngine.Wpf.GraphDrawType)value }; } }
            /// <summary>
            /// The getter packs the control's alternate colors into an int[], or null when the
            /// control has none; the setter expects a non-empty int[] of packed RGB, and anything
            /// else sets null.
            /// </summary>
            public object LimColorArr { get { return IntRgbFromColors(_oDraw.AltColor); } set { _oDraw.AltColor = ColorsFromRgb(ToIntArray(value)); } }
            public bool IsOnlySymbols { get { return _oDraw.IsOnlySymbols; } set { _oDraw.IsOnlySymbols = value; } }
            public TrcStateDrawType SymStateExtent { get { return (TrcStateDrawType)_oDraw.SymStateExtent; } set { _oDraw.SymStateExtent = (Graph.DrawEngine.Wpf.TrcStateDrawType)value; } }
            public bool IsMinMaxConnect { get { return _oDraw.IsMinMaxConnect; } set { _oDraw.IsMinMaxConnect = value; } }
            /// <summary>
            /// Line width in pixels for trace 0.
            /// </summary>
            public Int32 LineWidthPix { get { return _oDraw.LineWidthPix(0); } }
            public object ColorArr { get { return IntRgbFromColors(_oDraw.Color); } set { _oDraw.Color = ColorsFromRgb(ToIntArray(value)); } }
            public TrcSymbolDrawType SymType { get { return (TrcSymbolDrawType)_oDraw.SymType; } set { _oDraw.SymType = (Graph.DrawEngine.Wpf.TrcSymbolDrawType)value; } }
            public bool IsBarBitRev { get { return _oDraw.IsBarBitRev; } }
            public TrcStateType SymStateShape { get { return (TrcStateType)_oDraw.SymStateShape; } set { _oDraw.SymStateShape = (Graph.DrawEngine.Wpf.TrcStateType)value; } }
            public TrcPointType PointType { get { return (TrcPointType)_oDraw.PointType; } set { _oDraw.PointType = (Graph.DrawEngine.Wpf.TrcPointType)value; } }
            public Int32 BarBitRevMsb { get { return _oDraw.BarBitRevMsb; } }
            public float AvgLineWidth { get { return _oDraw.AvgLineWidth; } set { _oDraw.AvgLineWidth = value; } }
            public TrcStateType SymPilotShape { get { return (TrcStateType)_oDraw.SymPilotShape; } set { _oDraw.SymPilotShape = (Graph.DrawEngine.Wpf.TrcStateType)value; } }
            public object MgnColorArr { get { return IntRgbFromColors(_oDraw.MgnColor); } set { _oDraw.MgnColor = ColorsFromRgb(ToIntArray(value)); } }
            public bool Visible { get { return _oDraw.IsVisible; } set { _oDraw.IsVisible = value; } }
            public object BarColorArr { get { return IntRgbFromColors(_oDraw.BarColors); } set { _oDraw.BarColors = ColorsFromRgb(ToIntArray(value)); } }
            public float SymPilotSize { get { return _oDraw.SymPilotSize; } set { _oDraw.SymPilotSize = value; } }
            public UInt32 SymColor { get { return (UInt32)RgbFromColor(_oDraw.SymColor); } set { _oDraw.SymColor = ColorFromRgb((UInt32)value); } }
            public Int32 get_SegColorAt(Int32 iInx) { return IntRgbFromColor(_oDraw.SegColorAt(iInx)); }
            public TrcShape ShapeType { get { return (TrcShape)_oDraw.ShapeType; } set { _oDraw.ShapeType = (Graph.DrawEngine.Wpf.TrcShape)value; } }
            /// <summary>
            /// Reads element 0 of the control's color array, which therefore must not be empty;
            /// writing replaces the whole array with that one color.
            /// </summary>
            public UInt32 Color
            {
                get
                {
                    System.Windows.Media.Color c = _oDraw.Color[0];
                    uint ret = RgbFromColor(c);
                    return ret;
                }
                set { _oDraw.Color = new System.Windows.Media.Color[] { ColorFromRgb((UInt32)value) }; }
            }
            public Int32 ShapeSize { get { return _oDraw.ShapeSize; } set { _oDraw.ShapeSize = value; } }
            public object SegColorArr { get { return IntRgbFromColors(_oDraw.SegColors); } set { _oDraw.SegColors = ColorsFromRgb(ToIntArray(value)); } }
            public float SymStateSize { get { return _oDraw.SymStateSize; } set { _oDraw.SymStateSize = value; } }
            public float LineWidth { get { return _oDraw.LineWidth[0]; } set { _oDraw.LineWidth = new float[] { value }; } }
            /// <summary>
            /// Exposes the control's int order values as Int16 and widens incoming Int16 values
            /// back to int; on read, values outside the Int16 range keep only their low 16 bits, so
            /// 70000 reads as 4464.
            /// </summary>
            public object OrderArr { get { return ShortFromInts(_oDraw.Order); } set { _oDraw.Order = IntFromShorts(ToShortArray(value)); } }

            public UInt32 AvgColor { get { return RgbFromColor(_oDraw.AvgColor); } set { _oDraw.AvgColor = ColorFromRgb((UInt32)value); } }
            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }


            protected void Dispose(bool isDisposing)
            {
                _oTrc = null;
                _oDraw = null;
            }
            #endregion
        }
        #endregion

        #region CGrid
        /// <summary>
        /// Forwards grid options. The rectangle edges are truncated toward zero from the control's
        /// double coordinates, so a Left of 12.9 reads as 12.
        /// </summary>
        public class CGrid : IGrid, TallalorTrace.Grid, IDisposable
        {
            private Graph.DrawEngine.Wpf.DrawEngineCtl _oTrc;
            private Graph.DrawEngine.Wpf.Grid _oGrid;
            public CGrid(Graph.DrawEngine.Wpf.DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                _oGrid = _oTrc.CGrid;
            }
            public Int16 YTicks { get { return _oGrid.YTicks; } set { _oGrid.YTicks = value; } }
            public Int32 Top { get { return (int)_oGrid.GridRectangle.Top; } }
            public Int32 Bottom { get { return (int)_oGrid.GridRectangle.Bottom; } }
            public Int16 XTicks { get { return _oGrid.XTicks; } set { _oGrid.XTicks = value; } }
            public UInt32 BackColor { get { return (UInt32)RgbFromColor(_oGrid.BackColor); } set { _oGrid.BackColor = ColorFromRgb((UInt32)value); } }
            public bool Visible { get { return _oGrid.IsVisible; } set { _oGrid.IsVisible = value; } }
            public TrcAppearanceType Appearance { get { return (TrcAppearanceType)_oGrid.BorderStyle; } set { _oGrid.BorderStyle = (Graph.DrawEngine.Wpf.TrcAppearanceType)value; } }
            public Int32 Right { get { return (int)_oGrid.GridRectangle.Right; } }
            public UInt32 Color { get { return (UInt32)RgbFromColor(_oGrid.Color); } set { _oGrid.Color = ColorFromRgb((UInt32)value); } }
            public TrcGridType YLineType { get { return (TrcGridType)_oGrid.YLineType; } set { _oGrid.YLineType = (Graph.DrawEngine.Wpf.TrcGridType)value; } }
            public TrcGridType XLineType { get { return (TrcGridType)_oGrid.XLineType; } set { _oGrid.XLineType = (Graph.DrawEngine.Wpf.TrcGridType)value; } }
            /// <summary>
            /// Converts integer pixel coordinates to a WPF Point for the hit test.
            /// </summary>
            public bool IsInGrid(Int32 XPix, Int32 YPix) { return _oGrid.IsInGrid(new System.Windows.Point((double)XPix, (double)YPix)); }
            public Int32 Left { get { return (int)_oGrid.GridRectangle.Left; } }
            public float LineWidth { get { return _oGrid.LineWidth; } set { _oGrid.LineWidth = value; } }
            /// <summary>
            /// The control holds grid text as a string array, and this property presents it as a
            /// single CR LF separated string; StringFromStrings and StringsFromString do the
            /// conversion each way.
            /// </summary>
            public string Text
            {
                get { return StringFromStrings(_oGrid.Text); }
                set { _oGrid.Text = StringsFromString(value); }
            }
            public UInt32 BorderColor { get { return RgbFromColor(_oGrid.BorderColor); } set { _oGrid.BorderColor = ColorFromRgb(value); } }
            public float BorderLineWidth { get { return _oGrid.BorderLineWidth; } set { _oGrid.BorderLineWidth = value; } }
            public double XPerTick { get { return 0; } set { } }
            public TrcXDivType XTicksType { get { return 0; } set { } }
            public double YPerTick { get { return 0; } set { } }
            public TrcYDivType YTicksType { get { return 0; } set { } }
            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }


            protected void Dispose(bool isDisposing)
            {
                _oTrc = null;
                _oGrid = null;
            }
            #endregion
        }
        #endregion

        #region CAnnotation
        /// <summary>
        /// Forwards annotation settings. The four text-margin properties map onto the sides of the
        /// annotation's TextPerimeter and read it only when it is in pixel units. BackColor and
        /// Color write to the control itself, and Font does so through CFont.SetFrom.
        /// </summary>
        public class CAnnotation : IAnnotation, TallalorTrace.Annotation, IDisposable
        {
            private Graph.DrawEngine.Wpf.DrawEngineCtl _oTrc;
            private Graph.DrawEngine.Wpf.Annotation _oAnnot;
            /// <summary>
            /// Created on the first Font read and refreshed from the control on later reads.
            /// </summary>
            private CFont _oFont;
            public CAnnotation(Graph.DrawEngine.Wpf.DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                _oAnnot = _oTrc.CAnnotation;
            }
            public bool XVisible { get { return _oAnnot.XVisible; } set { _oAnnot.XVisible = value; } }
            /// <summary>
            /// Reads the right side of TextPerimeter only when the perimeter is in pixel units, and
            /// 0 otherwise.
            /// </summary>
            public float ColsRight
            {
                get 
                    { 
                        float val=0f;
                        if (_oAnnot.TextPerimeter.Unit == Graph.DrawEngine.Wpf.PerimeterUnit.Pixel)
                            val = (float)_oAnnot.TextPerimeter.Right; 
                        return val;
                    }
                set 
                    {  
                        // A perimeter in any other unit is replaced by an all-zero pixel perimeter
                        // before the side is set, so setting ColsRight to 40 on a non-pixel
                        // perimeter leaves left, top and bottom at 0.
                        Graph.DrawEngine.Wpf.Perimeter pm = _oAnnot.TextPerimeter;
                        if (pm.Unit != Graph.DrawEngine.Wpf.PerimeterUnit.Pixel)
                        {
                            pm = new Graph.DrawEngine.Wpf.Perimeter(0.0, 0.0, 0.0, 0.0, Graph.DrawEngine.Wpf.PerimeterUnit.Pixel);
                        }
                        pm.Right = (double)value;
                        // The edited perimeter is assigned back so that the annotation takes the
                        // new value.
                        _oAnnot.TextPerimeter = pm;                   
                    }
            }
            /// <summary>
            /// Same pixel-only rule as ColsRight, applied to the left side, including the reset of
            /// a non-pixel perimeter on write.
            /// </summary>
            public float ColsLeft 
            { 
                get 
                { 
                    float val=0f;
                    if (_oAnnot.TextPerimeter.Unit == Graph.DrawEngine.Wpf.PerimeterUnit.Pixel)
                        val = (float)_oAnnot.TextPerimeter.Left; 
                    return val;
                } 
                set 
                {
                        Graph.DrawEngine.Wpf.Perimeter pm = _oAnnot.TextPerimeter;
                        if (pm.Unit != Graph.DrawEngine.Wpf.PerimeterUnit.Pixel)
                        {
                            pm = new Graph.DrawEngine.Wpf.Perimeter(0.0, 0.0, 0.0, 0.0, Graph.DrawEngine.Wpf.PerimeterUnit.Pixel);
                        }
                        pm.Left = (double)value;
                        _oAnnot.TextPerimeter = pm; 
                } 
            }
            public Int32 Top { get { return (int)_oAnnot.ClientRectangle.Top; } }
            public string Title { get { return _oAnnot.Title; } set { _oAnnot.Title = value; } }
            public Int32 Bottom { get { return (int)_oAnnot.ClientRectangle.Bottom; } }
            public bool IsLinesTopAuto { get { return _oAnnot.IsLinesTopAuto; } set { _oAnnot.IsLinesTopAuto = value; } }
            /// <summary>
            /// The getter returns a detached CFont filled from the control's font family, size,
            /// style and weight. Editing its properties does not change the control until it is
            /// assigned back through the setter, which copies name, size, italic and weight onto
            /// the control.
            /// </summary>
            public stdole.IFontDisp Font 
            { 
                get
                {
                    if (_oFont == null)
                        _oFont = new CFont(_oTrc);
                    else
                        _oFont.FromControl(_oTrc);
                    return _oFont;
                } 
                set 
                {
                    CFont.SetFrom(_oTrc, value);
                } 
            }
            /// <summary>
            /// The getter reads the annotation's background color, while the setter replaces the
            /// whole control's Background brush with a solid brush of the given packed color.
            /// </summary>
            public UInt32 BackColor { get { return (UInt32)RgbFromColor(_oAnnot.BackColor); } set { _oTrc.Background = new System.Windows.Media.SolidColorBrush(ColorFromRgb(value)); } }
            public string YTitle { get { return _oAnnot.YTitle; } set { _oAnnot.YTitle = value; } }
            public string XTitle { get { return _oAnnot.XTitle; } set { _oAnnot.XTitle = value; } }
            public TrcAnnotType XNumberType { get { return (TrcAnnotType)_oAnnot.XNumberType; } set { _oAnnot.XNumberType = (Graph.DrawEngine.Wpf.TrcAnnotType)value; } }
            public UInt32 YColor { get { return (UInt32)RgbFromColor(_oAnnot.YColor); } set { _oAnnot.YColor = ColorFromRgb((UInt32)value); } }
            /// <summary>
            /// Same pixel-only rule as ColsRight, applied to the top side.
            /// </summary>
            public float LinesTop 
            { 
                get { 
                    float val=0f;
                    if (_oAnnot.TextPerimeter.Unit == Graph.DrawEngine.Wpf.PerimeterUnit.Pixel)
                        val = (float)_oAnnot.TextPerimeter.Top;
                    return val;
                } 
                set 
                { 
                        Graph.DrawEngine.Wpf.Perimeter pm = _oAnnot.TextPerimeter;
                        if (pm.Unit != Graph.DrawEngine.Wpf.PerimeterUnit.Pixel)
                        {
                            pm = new Graph.DrawEngine.Wpf.Perimeter(0.0, 0.0, 0.0, 0.0, Graph.DrawEngine.Wpf.PerimeterUnit.Pixel);
                        }
                        pm.Top = (double)value;
                        _oAnnot.TextPerimeter = pm; 
                } 
            }
            public Int32 Right { get { return (int)_oAnnot.ClientRectangle.Right; } }
            /// <summary>
            /// Like BackColor, the color is read from the annotation but written as the control's
            /// Foreground brush.
            /// </summary>
            public UInt32 Color { get { return (UInt32)RgbFromColor(_oAnnot.Color); } set { _oTrc.Foreground = new System.Windows.Media.SolidColorBrush(ColorFromRgb(value)); } }
            public TrcAnnotType YNumberType { get { return (TrcAnnotType)_oAnnot.YNumberType; } set { _oAnnot.YNumberType = (Graph.DrawEngine.Wpf.TrcAnnotType)value; } }
            /// <summary>
            /// Same pixel-only rule as ColsRight, applied to the bottom side.
            /// </summary>
            public float LinesBottom 
            { 
                get { 
                    float val=0f;
                    if (_oAnnot.TextPerimeter.Unit == Graph.DrawEngine.Wpf.PerimeterUnit.Pixel)
                        val = (float)_oAnnot.TextPerimeter.Bottom;
                    return val;
                } 
                set
                {
                        Graph.DrawEngine.Wpf.Perimeter pm = _oAnnot.TextPerimeter;
                        if (pm.Unit != Graph.DrawEngine.Wpf.PerimeterUnit.Pixel)
                        {
                            pm = new Graph.DrawEngine.Wpf.Perimeter(0.0, 0.0, 0.0, 0.0, Graph.DrawEngine.Wpf.PerimeterUnit.Pixel);
                        }
                        pm.Bottom = (double)value;
                        _oAnnot.TextPerimeter = pm; 
                } 
            }
            public Int32 Left { get { return (int)_oAnnot.ClientRectangle.Left; } }
            public UInt32 XColor { get { return (UInt32)RgbFromColor(_oAnnot.XColor); } set { _oAnnot.XColor = ColorFromRgb((UInt32)value); } }
            public bool YVisible { get { return _oAnnot.YVisible; } set { _oAnnot.YVisible = value; } }
            public bool XYIsForeColor { get { return _oAnnot.XYIsForeColor; } set { _oAnnot.XYIsForeColor = value; } }
            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }


            protected void Dispose(bool isDisposing)
            {
                _oTrc = null;
                _oAnnot = null;
                _oFont = null;
            }
            #endregion
        }
        #endregion

        #region CMap
        /// <summary>
        /// Forwards map settings. Color tables come back in the element type a VARIANT code names,
        /// through ArrayAs, and UserColorData accepts any array that ArrayToColors handles.
        /// </summary>
        public class CMap : IMap, TallalorTrace.Map, IDisposable
        {
            private Graph.DrawEngine.Wpf.DrawEngineCtl _oTrc;
            private Graph.DrawEngine.Wpf.Map _oMap;
            public CMap(Graph.DrawEngine.Wpf.DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                _oMap = _oTrc.CMap;
            }
            public TrcMapColorType ColorType { get { return (TrcMapColorType)_oMap.ColorType; } set { _oMap.ColorType = (Graph.DrawEngine.Wpf.TrcMapColorType)value; } }
            public int FirstScan { get { return _oMap.FirstScan; } set { _oMap.FirstScan = value; } }
            public bool IsFirstScanFixed { get { return _oMap.IsFirstScanFixed; } set { _oMap.IsFirstScanFixed = value; } }
            /// <summary>
            /// Returns the user color table packed according to vtType; VT_I4 gives an int[] of
            /// packed RGB values, and unsupported codes give null.
            /// </summary>
            public object get_UserColorDataAs(Int16 vtType) { return ArrayAs(_oMap.UserColors, vtType); }
            /// <summary>
            /// Write-only; a value that is not an Array, or an array of an unsupported element
            /// type, sets UserColors to null.
            /// </summary>
            public object UserColorData { set { _oMap.UserColors = ArrayToColors(value as Array); } }
            public void Clear() { _oMap.Clear(); }
            public Int16 Enhance { get { return _oMap.Enhance; } set { _oMap.Enhance = value; } }
            public TrcMapType Appearance { get { return (TrcMapType)_oMap.Appearance; } set { _oMap.Appearance = (Graph.DrawEngine.Wpf.TrcMapType)value; } }
            public bool IsHeightFixed { get { return _oMap.IsHeightFixed; } set { _oMap.IsHeightFixed = value; } }
            public Int16 ColorCount { get { return _oMap.ColorCount; } set { _oMap.ColorCount = value; } }
            public UInt32 MkrColor { get { return (UInt32)RgbFromColor(_oMap.MkrColor); } set { _oMap.MkrColor = ColorFromRgb((UInt32)value); } }
            public double Height { get { return _oMap.Height; } set { _oMap.Height = value; } }
            public UInt32 ScanColor { get { return (UInt32)RgbFromColor(_oMap.ScanColor); } set { _oMap.ScanColor = ColorFromRgb((UInt32)value); } }
            public object get_ColorDataAs(Int16 vtType) { return ArrayAs(_oMap.Colors, vtType); }
            public Int32 MaxScans { get { return _oMap.MaxScans; } set { _oMap.MaxScans = value; } }
            public Int32 LastScan { get { return _oMap.LastScan; } set { _oMap.LastScan = value; } }
            public bool IsScanSelect { get { return _oMap.IsScanSelect; } set { _oMap.IsScanSelect = value; } }
            public double Threshold { get { return _oMap.Threshold; } set { _oMap.Threshold = value; } }
            /// <summary>
            /// Returns entry iColor of the color table as packed RGB.
            /// </summary>
            public UInt32 get_ColorAt(Int32 iColor) { return (UInt32)RgbFromColor(_oMap.ColorAt(iColor)); }
            public bool IsSumContinuous { get { return _oMap.IsSumContinuous; } set { _oMap.IsSumContinuous = value; } }
            public bool IsSumScaleAuto { get { return _oMap.IsSumScaleAuto; } set { _oMap.IsSumScaleAuto = value; } }
            public Int16 SumDataBytes { get { return _oMap.SumDataBytes; } set { _oMap.SumDataBytes = value; } }
            public int SumScaleMax { get { return _oMap.SumScaleMax; } set { _oMap.SumScaleMax = value; } }
            public int SumScaleMin { get { return _oMap.SumScaleMin; } set { _oMap.SumScaleMin = value; } }
            public void SumScaleMinMax(Int32 minValue, Int32 maxValue) { _oMap.SumScaleMinMax(minValue, maxValue); }
            public Int32 SumCount { get { return _oMap.SumCount; } }
            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }


            protected void Dispose(bool isDisposing)
            {
                _oTrc = null;
                _oMap = null;
            }
            #endregion
        }
        #endregion

        #region CDataTrc
        /// <summary>
        /// Wraps one trace of the control's data, chosen by the index given at construction. The
        /// Trace object is fetched only then, so the wrapper stays bound to that object.
        /// </summary>
        public class CDataTrc : IDataTrc, TallalorTrace.DataTrc, IDisposable
        {
            private Graph.DrawEngine.Wpf.DrawEngineCtl _oTrc;
            private Int16 _index;
            private Graph.DrawEngine.Wpf.Trace _oDataTrc;

            public CDataTrc(Graph.DrawEngine.Wpf.DrawEngineCtl oTrc, Int16 index)
            {
                _index = index;
                _oTrc = oTrc;
                _oDataTrc = _oTrc.CData[_index];
            }
            public double XFirst { get { return _oDataTrc.XFirst; } set { _oDataTrc.XFirst = value; } }
            /// <summary>
            /// Limit and margin trace numbers are exposed as Int16 by casting the control's values.
            /// </summary>
            public Int16 LimTrcLower { get { return (Int16)_oDataTrc.AltLimitTraceLower; } set { _oDataTrc.AltLimitTraceLower = value; } }
            public Int32 Count { get { return _oDataTrc.Count; } }
            public object DispRgnArr { get { return _oDataTrc.DispRegions; } set { _oDataTrc.DispRegions = ToIntArray(value); } }
            public bool CanBeAutoScaled { get { return _oDataTrc.CanBeAutoScaled; } set { _oDataTrc.CanBeAutoScaled = value; } }
            public Int16 MgnTrcUpper { get { return (Int16)_oDataTrc.MgnTraceUpper; } set { _oDataTrc.MgnTraceUpper = value; } }
            public void Clear() { _oDataTrc.Clear(); }
            public Int16 MgnTrcLower { get { return (Int16)_oDataTrc.MgnTraceLower; } set { _oDataTrc.MgnTraceLower = value; } }
            public bool IsComplex { get { return _oDataTrc.IsComplex; } }
            public Int16 LimTrcUpper { get { return (Int16)_oDataTrc.AltLimitTraceUpper; } set { _oDataTrc.AltLimitTraceUpper = value; } }
            public bool IsMinMax { get { return _oDataTrc.IsMinMax; } set { _oDataTrc.IsMinMax = value; } }
            public double XDelta { get { return _oDataTrc.XDelta; } set { _oDataTrc.XDelta = value; } }
            public object LimRgnArr { get { return _oDataTrc.AltRegions; } set { _oDataTrc.AltRegions = ToIntArray(value); } }
            /// <summary>
            /// Same type dispatch as CData.DataSet, but every form goes to this trace, double[] and
            /// float[] included.
            /// </summary>
            public void DataSet(Object vData, bool bComplex, bool bX, Int32 nCnt, Int32 nOffset)
            {
                if (vData.GetType() == typeof(double[]))
                {
                    _oDataTrc.DataSet((double[])vData, bComplex, bX, nCnt, nOffset);
                    return;
                }
                if (vData.GetType() == typeof(float[]))
                {
                    _oDataTrc.DataSet((float[])vData, bComplex, bX, nCnt, nOffset);
                    return;
                }
                if (vData.GetType() == typeof(Int32[]))
                {
                    _oDataTrc.DataSet((Int32[])vData, bComplex, bX, nCnt, nOffset);
                    return;
                }
                if (vData.GetType() == typeof(Int16[]))
                {
                    _oDataTrc.DataSet((Int16[])vData, bComplex, bX, nCnt, nOffset);
                    return;
                }
                if (vData.GetType() == typeof(int) || vData.GetType() == typeof(long))
                {
                    // Same size figure as in CData.DataSet; for example nCnt 50, real without X
                    // and nOffset 10 gives 10 + 50 * 1 = 60.
                    Int32 nPtrBytes = nOffset + (nCnt * ((bComplex ? 2 : 1) + (bX ? 1 : 0)));
                    IntPtr nPtr;
                    if(vData.GetType() == typeof(long))
                    {
                        nPtr = new IntPtr((long)vData);
                    }
                    else
                    {
                        nPtr = new IntPtr((int)vData);
                    }
                    _oDataTrc.DataSet(nPtr, nPtrBytes, bComplex, bX, nCnt, nOffset);
                }
            }
            /// <summary>
            /// Same Y-type dispatch as CData.DataXYSet, applied to this trace.
            /// </summary>
            public void DataXYSet(Object vX, Object vYReal, Object vYImag, Int32 nCnt, Int32 nOffset)
            {
                if (vYReal.GetType() == typeof(double[]))
                {
                    _oDataTrc.DataXYSet((double[])vX, (double[])vYReal, (double[])vYImag, nCnt, nOffset);
                    return;
                }
                if (vYReal.GetType() == typeof(float[]))
                {
                    _oDataTrc.DataXYSet((double[])vX, (float[])vYReal, (float[])vYImag, nCnt, nOffset);
                    return;
                }
            }
            public object MgnRgnArr { get { return _oDataTrc.MgnRegions; } set { _oDataTrc.MgnRegions = ToIntArray(value); } }
            public Int32 SegCount { get { return _oDataTrc.SegCount; } set { _oDataTrc.SegCount = value; } }
            public Int32 NumTimeSegs { get { return _oDataTrc.NumTimeSegs; } set { _oDataTrc.NumTimeSegs = value; } }
            public double TimeSegXDelta { get { return _oDataTrc.TimeSegXDelta; } set { _oDataTrc.TimeSegXDelta = value; } }
            public bool IsXScaled { get { return _oDataTrc.IsXScaled; } }
            public Int32 CordMask { get { return _oDataTrc.CordMask; } set { _oDataTrc.CordMask = value; } }
            public bool IsX { get { return _oDataTrc.IsX; } }
            public Int32 PeakOffset { get { return _oDataTrc.PeakOffset; } set { _oDataTrc.PeakOffset = value; } }
            public void DataXScrollSet(object vData, bool bComplex, bool bX, Int32 nCnt, bool bScroll) { }
            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }


            protected void Dispose(bool isDisposing)
            {
                _oTrc = null;
                _oDataTrc = null;
            }
            #endregion

        }
        #endregion

        #region CMarkers
        /// <summary>
        /// Wraps the control's markers and keeps one CMarker per marker. The array is resized
        /// lazily: the indexer re-syncs it with the control's marker count before every access, so
        /// markers added on the control get wrappers on first use.
        /// </summary>
        public class CMarkers : IMarkers, TallalorTrace.Markers, IDisposable
        {
            private Graph.DrawEngine.Wpf.DrawEngineCtl _oTrc;
            private CMarker[] _oMarkerArr;
            private Graph.DrawEngine.Wpf.Markers _oMarkers;
            public CMarkers(Graph.DrawEngine.Wpf.DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                _oMarkers = _oTrc.CMarkers;
                MarkerCountChanged();
            }
            /// <summary>
            /// Same resizing rule as CData.TraceCountChanged. Going from 2 to 4 markers keeps
            /// wrappers 0 and 1 and creates 2 and 3; going to 0 leaves the array null.
            /// </summary>
            public void MarkerCountChanged()
            {
                if ((_oMarkers.Count == 0) && (_oMarkerArr == null))
                    return;
                if ((_oMarkerArr != null) && (_oMarkers.Count == _oMarkerArr.Length))
                    return;
                CMarker[] oldMarkers;
                oldMarkers = _oMarkerArr;
                CMarker[] newMarkers = null;
                if (_oMarkers.Count > 0)
                    newMarkers = new CMarker[_oMarkers.Count];

                int oldCount = (oldMarkers == null) ? 0 : oldMarkers.Length;
                int newCount = (newMarkers == null) ? 0 : newMarkers.Length;
                int copyCount = Math.Min(newCount, oldCount);
                for (int iInx = 0; iInx < copyCount; iInx++)
                {
                    newMarkers[iInx] = oldMarkers[iInx];
                }
                for (int iInx = copyCount; iInx < oldCount; iInx++)
                {
                    oldMarkers[iInx] = null;
                }
                // for items betond count, create a new one to fill in the list.
                for (int iInx = copyCount; iInx < newCount; iInx++)
                {
                    newMarkers[iInx] = new CMarker(_oTrc, (Int16)iInx);
                }
                _oMarkerArr = newMarkers;
            }

            #region IMarkers Members

            /// <summary>
            /// Enumerates the array as it stood after the last resize; unlike the indexer, it does
            /// not re-sync first.
            /// </summary>
            public IEnumerator GetEnumerator() { return _oMarkerArr.GetEnumerator(); }
            /// <summary>
            /// inx must be below the control's marker count after the re-sync.
            /// </summary>
            public TallalorTrace.Marker this[Int16 inx] { get { MarkerCountChanged(); return _oMarkerArr[inx]; } }
            public Int16 Count { get { return (Int16)_oMarkers.Count; } }
            public bool IsAnnotVisible { get { return _oMarkers.IsAnnotVisible; } set { _oMarkers.IsAnnotVisible = value; } }
            public bool IsBarConsolidate { get { return _oMarkers.IsBarConsolidate; } set { _oMarkers.IsBarConsolidate = value; } }
            public bool IsMouseEnable { get { return _oMarkers.IsMouseEnable; } set { _oMarkers.IsMouseEnable = value; } }
            public bool IsKeyEnable { get { return _oMarkers.IsKeyEnable; } set { _oMarkers.IsKeyEnable = value; } }
            public float LineWidth { get { return _oMarkers.LineWidth; } set { _oMarkers.LineWidth = value; } }
            public Int16 Active { get { return (Int16)_oMarkers.Active; } set { _oMarkers.Active = value; } }
            public UInt32 Color { set { _oMarkers.Color = ColorFromRgb(value); } }
            #endregion

            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }


		    protected void Dispose(bool isDisposing)
		    {
                if (isDisposing && _oMarkerArr != null)
                {
                    for (int iInx = 0; iInx < _oMarkerArr.Length; iInx++)
                    {
                        CMarker marker = _oMarkerArr[iInx];
                        if (marker != null)
                        {
                            marker.Dispose();
                            _oMarkerArr[iInx] = null;
                        }
                    }
                }
                _oTrc = null;
                _oMarkers = null;
            }
            #endregion

        }
        #endregion

        #region CMarker
        /// <summary>
        /// Wraps one marker by index; like CDataTrc, it binds to the marker object the control held
        /// at construction.
        /// </summary>
        public class CMarker : IMarker, TallalorTrace.Marker, IDisposable
        {
            private Graph.DrawEngine.Wpf.DrawEngineCtl _oTrc;
            private Int16 _index;
            private Graph.DrawEngine.Wpf.Marker _oMarker;
            public CMarker(Graph.DrawEngine.Wpf.DrawEngineCtl oTrc, Int16 index)
            {
                _index = index;
                _oTrc = oTrc;
                _oMarker = _oTrc.CMarkers[_index];
            }

            #region IMarker Members

            public bool IsOnDataPoint { get { return _oMarker.IsOnDataPoint;} set { _oMarker.IsOnDataPoint = value; } }
            public double Seg { get { return _oMarker.Seg; } set { _oMarker.Seg = value; } }
            public void MoveTo(TrcMkrMove newVal) { _oMarker.MoveTo((Graph.DrawEngine.Wpf.TrcMkrMove)newVal); }
            public bool Visible { get { return _oMarker.IsVisible; } set { _oMarker.IsVisible = value; } }
            public TrcMkrRef Reference { get { return (TrcMkrRef)_oMarker.Reference; } set { _oMarker.Reference = (Graph.DrawEngine.Wpf.TrcMkrRef)value; } }
            public Int32 Position { get { return _oMarker.Position; } set { _oMarker.Position = value; } }
            public double Y { get { return _oMarker.Y; } set { _oMarker.Y = value; } }
            public double YCustom { get { return _oMarker.YCustom; } set { _oMarker.YCustom = value; } }
            public Int16 PixWide { get { return (Int16)_oMarker.PixWide; } }
            public Int16 PixHeight { get { return (Int16)_oMarker.PixHeight; } }
            public Int16 PixYOffset { get { return (Int16)_oMarker.PixYOffset; } }
            /// <summary>
            /// The pixel location is truncated toward zero from the marker's double Location.
            /// </summary>
            public Int32 PixY { get { return (Int32)_oMarker.Location.Y; } }
            public Int32 PixX { get { return (Int32)_oMarker.Location.X; } }
            public double ScanTime { get { return _oMarker.ScanTime; } set { _oMarker.ScanTime = value; } }
            public TrcMkrShape ShapeType { get { return (TrcMkrShape)_oMarker.Shape; } set { _oMarker.Shape = (Graph.DrawEngine.Wpf.TrcMkrShape)value; } }
            public UInt32 Color { get { return (UInt32)RgbFromColor(_oMarker.Color); } set { _oMarker.Color = ColorFromRgb(value); } }
            public bool IsTrackPeak { get { return _oMarker.IsTrackPeak; } set { _oMarker.IsTrackPeak = value; } }
            public double Z { get { return _oMarker.Z; } set { _oMarker.Z = value; } }
            public double X { get { return _oMarker.X; } set { _oMarker.X = value; } }
            public bool IsSetZDelayed { get { return _oMarker.IsSetZDelayed; } }
            public string Text { get { return _oMarker.Text; } set { _oMarker.Text = value; } }
            #endregion

            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }


            protected void Dispose(bool isDisposing)
            {
                _oTrc = null;
                _oMarker = null;
            }
            #endregion
        }
        #endregion

        #region CScale
        /// <summary>
        /// Forwards scale settings and owns the CScaleInfo and CScaleConvert wrappers it creates,
        /// disposing them along with itself. The Z range properties map to the control's XData
        /// limits and the X range properties to its XAxis limits.
        /// </summary>
        public class CScale : IScale, TallalorTrace.Scale, IDisposable
        {
            private Graph.DrawEngine.Wpf.DrawEngineCtl _oTrc;
            private Graph.DrawEngine.Wpf.Scale _oScale;
            private CScaleInfo _oScaleInfo;
            private CScaleConvert _oScaleConvert;
            public CScale(Graph.DrawEngine.Wpf.DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                _oScale = _oTrc.CScale;
                _oScaleInfo = new CScaleInfo(_oTrc);
                _oScaleConvert = new CScaleConvert(_oTrc);
            }

            public double YScaleFactor { get { return _oScale.YScaleFactor; } set { _oScale.YScaleFactor = value; } }
            public TrcXCoord XCoordinate { get { return (TrcXCoord)_oScale.XCoordinate; } set { _oScale.XCoordinate = (Graph.DrawEngine.Wpf.TrcXCoord)value; } }
            /// <summary>
            /// ZMax maps to XDataMax, not to an axis limit; ZMin likewise maps to XDataMin.
            /// </summary>
            public double ZMax { get { return _oScale.XDataMax; } set { _oScale.XDataMax = value; } }
            public double PhaseOffset { get { return _oScale.PhaseOffset; } set { _oScale.PhaseOffset = value; } }
            public double PhaseCenter { get { return _oScale.PhaseCenter; } set { _oScale.PhaseCenter = value; } }
            public bool IsAvgCalc { get { return _oScale.IsAvgCalc; } set { _oScale.IsAvgCalc = value; } }
            public bool IsDbAutoAsPower { get { return _oScale.IsDbAutoAsPower; } set { _oScale.IsDbAutoAsPower = value; } }
            public TallalorTrace.ScaleInfo Info { get { return _oScaleInfo; } }
            public float EyeLength { get { return _oScale.EyeLength; } set { _oScale.EyeLength = value; } }
            public TrcSclLimit LimitData { get { return (TrcSclLimit)_oScale.LimitData; } set { _oScale.LimitData = (Graph.DrawEngine.Wpf.TrcSclLimit)value; } }
            /// <summary>
            /// XMax and XMin map to the X axis limits, XAxisMax and XAxisMin.
            /// </summary>
            public double XMax { get { return _oScale.XAxisMax; } set { _oScale.XAxisMax = value; } }
            public float AperturePct { get { return _oScale.AperturePct; } set { _oScale.AperturePct = value; } }
            public TrcBaseType YBaseStyle { get { return (TrcBaseType)_oScale.YBaseStyle; } set { _oScale.YBaseStyle = (Graph.DrawEngine.Wpf.TrcBaseType)value; } }
            public TrcBaseType XAxisBaseStyle { get { return (TrcBaseType)_oScale.XAxisBaseStyle; } set { _oScale.XAxisBaseStyle = (Graph.DrawEngine.Wpf.TrcBaseType)value; } }
            public double YMin { get { return _oScale.YMin; } set { _oScale.YMin = value; } }
            public TrcYCoord YCoordinate { get { return (TrcYCoord)_oScale.YCoordinate; } set { _oScale.YCoordinate = (Graph.DrawEngine.Wpf.TrcYCoord)value; } }
            public TrcAxisCoord YRealCoordinate { get { return (TrcAxisCoord)_oScale.YRealCoordinate; } set { _oScale.YRealCoordinate = (Graph.DrawEngine.Wpf.TrcAxisCoord)value; } }
            public TrcAxisCoord YImagCoordinate { get { return (TrcAxisCoord)_oScale.YImagCoordinate; } set { _oScale.YImagCoordinate = (Graph.DrawEngine.Wpf.TrcAxisCoord)value; } }
            public TrcYAxisStyle YStyle { get { return (TrcYAxisStyle)_oScale.YStyle; } set { _oScale.YStyle = (Graph.DrawEngine.Wpf.TrcYAxisStyle)value; } }
            public double XMin { get { return _oScale.XAxisMin; } set { _oScale.XAxisMin = value; } }
            public double PhaseWrap { get { return _oScale.PhaseWrap; } set { _oScale.PhaseWrap = value; } }
            public double PolarXCenter { get { return _oScale.PolarXCenter; } set { _oScale.PolarXCenter = value; } }
            public TrcXAxisStyle XStyle { get { return (TrcXAxisStyle)_oScale.XStyle; } set { _oScale.XStyle = (Graph.DrawEngine.Wpf.TrcXAxisStyle)value; } }
            public TrcCodeOrder CodeOrder { get { return (TrcCodeOrder)_oScale.CodeOrder; } set { _oScale.CodeOrder = (Graph.DrawEngine.Wpf.TrcCodeOrder)value; } }
            public double ZMin { get { return _oScale.XDataMin; } set { _oScale.XDataMin = value; } }
            public double YMax { get { return _oScale.YMax; } set { _oScale.YMax = value; } }
            public TrcPeakType YPeakStyle { get { return (TrcPeakType)_oScale.YPeakStyle; } set { _oScale.YPeakStyle = (Graph.DrawEngine.Wpf.TrcPeakType)value; } }
            public TrcPeakType XAxisPeakStyle { get { return (TrcPeakType)_oScale.XAxisPeakStyle; } set { _oScale.XAxisPeakStyle = (Graph.DrawEngine.Wpf.TrcPeakType)value; } }
            public double InputImpedance { get { return _oScale.InputImpedance; } set { _oScale.InputImpedance = value; } }
            /// <summary>
            /// XAxisStyle uses the Y-axis style enum type on both sides.
            /// </summary>
            public TrcYAxisStyle XAxisStyle { get { return (TrcYAxisStyle)_oScale.XAxisStyle; } set { _oScale.XAxisStyle = (Graph.DrawEngine.Wpf.TrcYAxisStyle)value; } }
            public TallalorTrace.ScaleConvert Convert { get { return _oScaleConvert; } }
            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }


            protected void Dispose(bool isDisposing)
            {
                if (isDisposing)
                {
                    if (_oScaleInfo != null)
                    {
                        _oScaleInfo.Dispose();
                        _oScaleInfo = null;
                    }
                    if (_oScaleConvert != null)
                    {
                        _oScaleConvert.Dispose();
                        _oScaleConvert = null;
                    }
                }
                _oTrc = null;
                _oScale = null;
            }
            #endregion
        }
        #endregion

        #region CScaleInfo
        /// <summary>
        /// Read-only view of the control's scale info; the per-trace values (XFirst, XDelta and the
        /// data in get_DataAs) are taken for trace 0.
        /// </summary>
        public class CScaleInfo : IScaleInfo, TallalorTrace.ScaleInfo, IDisposable
        {
            private Graph.DrawEngine.Wpf.DrawEngineCtl _oTrc;
            private Graph.DrawEngine.Wpf.ScaleInfo _oScaleInfo;
            public CScaleInfo(Graph.DrawEngine.Wpf.DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                _oScaleInfo = _oTrc.CScale.CInfo;
            }
            public double XFirst { get { return _oScaleInfo.XFirst(0); } }
            public double get_AvgAt(Int32 iPnt) { return _oScaleInfo.AvgAt(iPnt); }
            public Int32 Count { get { return (Int32)_oScaleInfo.Count; } }
            /// <summary>
            /// Returns null unless bX or bY is set. The flags combine into a DataPartType mask, so
            /// bX and bY both true request X | Y. The doubles for trace 0 are then converted
            /// according to vtType by ArrayAs(double[]).
            /// </summary>
            public object get_DataAs(Int16 vtType, bool bScale, bool bX, bool bY)
            {
                if ((bX == false) && (bY == false))
                    return null;
                Graph.DrawEngine.Wpf.DataPartType part = ((bX ? Graph.DrawEngine.Wpf.DataPartType.X : Graph.DrawEngine.Wpf.DataPartType.None) |
                                                        ((bY ? Graph.DrawEngine.Wpf.DataPartType.Y : Graph.DrawEngine.Wpf.DataPartType.None)));
                double[] doubles = _oScaleInfo.Data(bScale, part, 0);
                return ArrayAs(doubles, vtType);
            }
            public double XMax { get { return _oScaleInfo.XAxisMax; } }
            public Int32 AvgCount { get { return (Int32)_oScaleInfo.AvgCount; } }
            public Int32 DataOffset { get { return (Int32)_oScaleInfo.DataOffset; } }
            public Int32 CoordOffset { get { return (Int32)_oScaleInfo.CoordOffset; } }
            public Int32 ScanBottom { get { return (Int32)_oScaleInfo.ScanBottom; } }
            public string YScalarUnit { get { return _oScaleInfo.YScalarUnit; } }
            public string XAxisScalarUnit { get { return _oScaleInfo.XAxisScalarUnit; } }
            public bool IsMap { get { return _oScaleInfo.IsMap; } }
            public bool IsDualY { get { return _oScaleInfo.IsDualY; } }
            public double XMin { get { return _oScaleInfo.XAxisMin; } }
            public Int32 CoordTruncate { get { return (Int32)_oScaleInfo.CoordTruncate; } }
            public bool IsYWatts { get { return _oScaleInfo.IsYWatts; } }
            public bool IsYRealWatts { get { return _oScaleInfo.IsYRealWatts; } }
            public bool IsYImagWatts { get { return _oScaleInfo.IsYImagWatts; } }
            public double XDelta { get { return _oScaleInfo.XDelta(0); } }
            public string YPeakUnit { get { return _oScaleInfo.YPeakUnit; } }
            public string XAxisPeakUnit { get { return _oScaleInfo.XAxisPeakUnit; } }
            public Int32 ScanCount { get { return _oScaleInfo.ScanCount; } }
            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }


            protected void Dispose(bool isDisposing)
            {
                _oTrc = null;
                _oScaleInfo = null;
            }
            #endregion
        }
        #endregion

        #region CScaleConvert
        /// <summary>
        /// Forwards coordinate conversions; the overloads without a trace argument use trace 0, and
        /// pixel pairs are turned into WPF Points.
        /// </summary>
        public class CScaleConvert : IScaleConvert, TallalorTrace.ScaleConvert, IDisposable
        {
            private Graph.DrawEngine.Wpf.DrawEngineCtl _oTrc;
            private Graph.DrawEngine.Wpf.ScaleConvert _oScaleConvert;
            public CScaleConvert(Graph.DrawEngine.Wpf.DrawEngineCtl oTrc)
            {
                _oTrc = oTrc;
                _oScaleConvert = _oTrc.CScale.CConvert;
            }
            /// <summary>
            /// The arguments are swapped on the way through, since the control's YAtPnt takes the
            /// point first and the trace second.
            /// </summary>
            public double YAtTrcPnt(Int16 iTrc, Int32 iPnt) { return _oScaleConvert.YAtPnt(iPnt, iTrc); }
            public Int32 PixAtY(double dY, bool bGridLimit) { return _oScaleConvert.PixAtY(dY, bGridLimit); }
            public double XAtPix(Int32 iPix) { return _oScaleConvert.XAtPix(iPix); }
            public double YAtPix(Int32 iPix) { return _oScaleConvert.YAtPix(iPix); }
            public double SegAtPnt(Int32 iPnt) { return _oScaleConvert.SegAtPnt(iPnt); }
            public double YAtXYPix(Int32 XPix, Int32 YPix) { return _oScaleConvert.YAtXYPix(new System.Windows.Point((double)XPix, (double)YPix)); }
            public Int32 PntAtX(double dX) { return _oScaleConvert.PntAtX(dX, 0); }
            public double CoordAtY(double dY) { return _oScaleConvert.CoordAtY(dY); }
            public double CoordAtX(double dX) { return _oScaleConvert.CoordAtX(dX); }
            public Int32 PixAtScan(Int32 iScan) { return _oScaleConvert.PixAtScan(iScan); }
            public double XAtXYPix(Int32 XPix, Int32 YPix) { return _oScaleConvert.XAtXYPix(new System.Windows.Point((double)XPix, (double)YPix)); }
            public double DensityAtXYPix(Int32 XPix, Int32 YPix) { return _oScaleConvert.DensityAtXYPix(new System.Windows.Point((double)XPix, (double)YPix)); }
            public double DensityAtXY(double x, double y) { return _oScaleConvert.DensityAtXY(new System.Windows.Point(x, y)); }
            public Int32 ScanAtPix(Int32 YPix) { return _oScaleConvert.ScanAtPix(YPix); }
            public double YAtPnt(Int32 iPnt) { return _oScaleConvert.YAtPnt(iPnt, 0); }
            public double TimeAtScan(Int32 iScan) { return _oScaleConvert.TimeAtScan(iScan); }
            public double ZAtPnt(Int32 iPnt)  { return _oScaleConvert.ZAtPnt(iPnt,0); }
            public double XAtPnt(Int32 iPnt) { return _oScaleConvert.XAtPnt(iPnt, 0); }
            public Int32 PntAtXYPix(Int32 XPix, Int32 YPix) { return _oScaleConvert.PntAtXYPix(new System.Windows.Point((double)XPix, (double)YPix), 0); }
            /// <summary>
            /// Takes a System.Drawing point and converts it to a WPF Point before the lookup.
            /// </summary>
            public Int32 PntAtXYPix(System.Drawing.Point pix, Int32 iTrc) { return _oScaleConvert.PntAtXYPix(new System.Windows.Point(pix.X, pix.Y), iTrc); }
            public double YAtPnt(Int32 iPnt, Int32 iTrc) { return _oScaleConvert.YAtPnt(iPnt, iTrc); }
            public Int32 PixAtX(double dX, bool bGridLimit) { return _oScaleConvert.PixAtX(dX, bGridLimit); }
            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }


            protected void Dispose(bool isDisposing)
            {
                _oTrc = null;
                _oScaleConvert = null;
            }
            #endregion
        }
        #endregion

        #region CDataScan
        /// <summary>
        /// Adapts the caller's IDataScan to the control's IDataScan and registers itself as the
        /// control's scan source on construction. Every call into the source is wrapped so that an
        /// exception becomes 0, 0.0 or null.
        /// </summary>
        public class CDataScan : Graph.DrawEngine.Wpf.IDataScan, IDisposable
		{
            private Graph.DrawEngine.Wpf.DrawEngineCtl _oTrc;
            private IDataScan _oIfcDataScan;

            public CDataScan(Graph.DrawEngine.Wpf.DrawEngineCtl oTrc, IDataScan oIfcDataScan)
            {
                _oTrc = oTrc;
                _oIfcDataScan = oIfcDataScan;
                oTrc.DataScan = this;
            }
            // Provides a unique identifer for each scan.
            public int ScanId { get { try { return _oIfcDataScan.ScanId; } catch { } return 0; } }
            // Gets the scan number closest to specified time.
            public int ScanAtTime(double timeSec) { try { return _oIfcDataScan.get_ScanAtTime(timeSec); } catch { } return 0; }
            /// <summary>
            /// Forwards to get_ScanAtId, and like the other members here returns 0 if the source
            /// throws.
            /// </summary>
            public int ScanAtId(int iScanId) { try { return _oIfcDataScan.get_ScanAtId(iScanId); } catch { } return 0;   }
            // The number of scans currently cached.
            public int Scans { get { try { return _oIfcDataScan.Scans; } catch { } return 0; } }
            /// <summary>
            /// Forwards the near search bounded by scanFirst and scanLast, and returns 0 if the
            /// source throws.
            /// </summary>
            public int ScanAtTimeNear(double timeSec, int scanFirst, int scanLast, int scanNear) { try { return _oIfcDataScan.get_ScanAtTimeNear(timeSec, scanFirst, scanLast, scanNear); } catch { } return 0; } 
            // This properties fetches the scan cache duration. 
            public double DurationScans(int iScan, int nScans) 
            {
                // Clamps iScan into 0 to scans-1 and nScans into 0 to scans-iScan, then sums the
                // time spans of the runs from scan iScan to scan iScan+nScans-1, starting a new
                // run each time the timestamp drops. For times 10, 11, 12, 0, 1 on scans 0 to 4,
                // with iScan 0 and nScans 5, the drop from 12 to 0 adds 12 - 10 = 2 and the final
                // run adds 1 - 0 = 1, a total of 3. An empty cache, or a source that throws on
                // Scans, gives 0.
                int scans = Scans;
                if (scans < 1)
                    return 0;
                if (iScan > (scans - 1))
                    iScan = scans - 1;
                if (iScan < 0)
                    iScan = 0;
                if (nScans > (scans - iScan))
                    nScans = (scans - iScan);
                if (nScans < 0)
                    nScans = 0;

                double sum = 0;
                double offset = 0;
                double timeNext;
                double timePrev;
                // The first loop pass reads scan iScan again, so its span adds nothing; the scans
                // read are iScan through iScan + nScans - 1.
                timeNext = TimeAtScan(iScan);
                offset = timeNext;
                while (--nScans >= 0)
                {
                    timePrev = timeNext;
                    timeNext = TimeAtScan(iScan);
                    iScan += 1;
                    // A timestamp lower than the previous one ends a run: that run's span is added
                    // to the sum and the new run starts at this scan's time.
                    if (timeNext < timePrev) // end of pass
                    {
                        sum += (timePrev - offset);
                        offset = timeNext;
                    }
                }
                // Adds the span of the last, unfinished run; with nScans 0 this is timeNext -
                // offset = 0.
                sum += (timeNext - offset);
                return sum; 
            }
            /// <summary>
            /// Returns null if the source throws or if its result is not an Array.
            /// </summary>
            public Array DataAtScan(int iScan) { try { return _oIfcDataScan.get_DataAtScan(iScan) as Array; } catch { } return null; }
            // Scans complete and cached during this acquisition.
            public int Scan { get { try { return _oIfcDataScan.Scan; } catch { } return 0; } }
            // Gets the timestamp of the specified scan number (seconds since battery up).
            public double TimeAtScan(int iScan) { try { return _oIfcDataScan.get_TimeAtScan(iScan); } catch { } return 0.0; }
            // Gets the scan number given a duration from a starting scan. Returns last scan number if duration is greater than sample buffer duration. Limits search to maxScans scans.
            // Traditionally used to get last scan number for Duration.
            public int ScanAtDuration(ref double dDuration, int iScan, int nMaxScans) { try { return _oIfcDataScan.ScanAtDuration(ref dDuration, iScan, nMaxScans); } catch { } return 0; }

            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }


            /// <summary>
            /// Clears the control's scan source only once; a null _oTrc marks the wrapper as
            /// already disposed.
            /// </summary>
            protected void Dispose(bool isDisposing)
            {
                if (_oTrc != null)
                {
                    _oTrc.DataScan = null;
                    _oTrc = null;
                    _oIfcDataScan = null;
                }
            }
            #endregion

            /// <summary>
            /// The explicit interface members send the control's calls through the public members,
            /// so the same exception handling applies to them.
            /// </summary>
            System.Array Graph.DrawEngine.Wpf.IDataScan.DataAtScan(int iScan)
            {
                return DataAtScan(iScan);
            }

            int Graph.DrawEngine.Wpf.IDataScan.Scans
            {
                get { return Scans; }
            }

            int Graph.DrawEngine.Wpf.IDataScan.ScanAtId(int iScanId)
            {
                return ScanAtId(iScanId);
            }

            int Graph.DrawEngine.Wpf.IDataScan.Scan
            {
                get { return Scan; }
            }

            int Graph.DrawEngine.Wpf.IDataScan.ScanId
            {
                get { return ScanId; }
            }

            double Graph.DrawEngine.Wpf.IDataScan.TimeAtScan(int iScan)
            {
                return TimeAtScan(iScan);
            }

            int Graph.DrawEngine.Wpf.IDataScan.ScanAtTime(double timeSec)
            {
                return ScanAtTime(timeSec);
            }

            int Graph.DrawEngine.Wpf.IDataScan.ScanAtTimeNear(double timeSec, int scanFirst, int scanLast, int scanNear)
            {
                return ScanAtTimeNear(timeSec, scanFirst, scanLast, scanNear);
            }

            double Graph.DrawEngine.Wpf.IDataScan.DurationScans(int iScan, int nScans)
            {
                return DurationScans(iScan, nScans);
            }

            int Graph.DrawEngine.Wpf.IDataScan.ScanAtDuration(ref double dDuration, int iScan, int nMaxScans)
            {
                return ScanAtDuration(ref dDuration, iScan, nMaxScans);
            }
        }
        #endregion

#region CFont
        /// <summary>
        /// Standalone holder of IFontDisp values, plus static helpers that move font settings
        /// between IFontDisp, a WPF control and System.Drawing.Font; conversions between WPF pixels
        /// and points assume 96 pixels per inch.
        /// </summary>
        public class CFont : stdole.IFontDisp
        {
            /// <summary>
            /// 12 points become 12 * 96 / 72 = 16 pixels, and PixToPnt reverses this, turning 16
            /// pixels back into 12 points.
            /// </summary>
            public static double PntToPix(double value) { return value * 96.0 / 72.0; }
            public static double PixToPnt(double value) { return value * 72.0 / 96.0; }
            /// <summary>
            /// Only name, size, italic and weight reach the control; underline, strikethrough,
            /// charset and the Bold flag are not applied. FromOpenTypeWeight accepts weights from 1
            /// to 999 only.
            /// </summary>
            public static void SetFrom(Graph.DrawEngine.Wpf.DrawEngineCtl control, stdole.IFontDisp oFont)
            {
                control.FontFamily = new System.Windows.Media.FontFamily(oFont.Name);
                control.FontSize = PntToPix((double)oFont.Size);
                control.FontStyle = oFont.Italic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
                control.FontWeight = System.Windows.FontWeight.FromOpenTypeWeight(oFont.Weight);
            }

            /// <summary>
            /// Builds a System.Drawing font from the IFontDisp flags, taking the size as points.
            /// </summary>
            public static System.Drawing.Font CreateFrom(stdole.IFontDisp oFont)
            {
                System.Drawing.FontStyle fstyle = System.Drawing.FontStyle.Regular;
                if (oFont.Underline) fstyle |= System.Drawing.FontStyle.Underline;
                if (oFont.Italic) fstyle |= System.Drawing.FontStyle.Italic;
                if (oFont.Strikethrough) fstyle |= System.Drawing.FontStyle.Strikeout;
                if (oFont.Bold) fstyle |= System.Drawing.FontStyle.Bold;
                else if (oFont.Weight >= 400)
                    fstyle |= System.Drawing.FontStyle.Regular;
                return new System.Drawing.Font(oFont.Name, (float)oFont.Size, fstyle);
            }

            public CFont(Graph.DrawEngine.Wpf.DrawEngineCtl control)
            {
                FromControl(control);
            }
            /// <summary>
            /// Charset, underline and strikethrough are reset because they are not read from the
            /// control. Bold is set when the OpenType weight is at least 700, so SemiBold (600) is
            /// not bold and Bold (700) is.
            /// </summary>
            public void FromControl(Graph.DrawEngine.Wpf.DrawEngineCtl control)
            {
                _charset = 0;
                _underline = false;
                _italic = control.FontStyle == System.Windows.FontStyles.Italic;
                _strikethrough = false;
                _weight = (short)control.FontWeight.ToOpenTypeWeight();
                _bold = _weight >= 700;
                // FontSize is in pixels, so 16 becomes 12 points.
                _size = (decimal)PixToPnt(control.FontSize);
                _name = control.FontFamily.Source;
            }

            public CFont(System.Drawing.Font oFont)
            {
                FromFont(oFont);
            }
            /// <summary>
            /// Copies charset, underline, italic and strikethrough from the font's style bits; a
            /// bold style gives weight 700 with Bold true.
            /// </summary>
            public void FromFont(System.Drawing.Font oFont)
            {
                _charset = oFont.GdiCharSet;
                _underline = (oFont.Style & System.Drawing.FontStyle.Underline) == System.Drawing.FontStyle.Underline;
                _italic = (oFont.Style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic;
                _strikethrough = (oFont.Style & System.Drawing.FontStyle.Strikeout) == System.Drawing.FontStyle.Strikeout;
                _weight = 100;
                _bold = false;
                if ((oFont.Style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
                {
                    _weight = 700; _bold = true;
                }
                else if ((oFont.Style & System.Drawing.FontStyle.Regular) == 0)
                {
                    _weight = 400;
                }
                // SizeInPoints is used so that the value is in points whatever unit the font was
                // created with.
                _size = (decimal)oFont.SizeInPoints;
                _name = oFont.Name;
            }

            #region IFontDisp Members

            short _charset;
            public short Charset
            {
                get { return _charset; }
                set { _charset = value; }
            }

            bool _underline;
            public bool Underline
            {
                get { return _underline; }
                set { _underline = value; }
            }

            bool _italic;
            public bool Italic
            {
                get { return _italic; }
                set { _italic = value; }
            }

            bool _strikethrough;
            public bool Strikethrough
            {
                get { return _strikethrough; }
                set { _strikethrough = value; }
            }

            short _weight;
            public short Weight
            {
                get { return _weight; }
                set { _weight = value; }
            }

            decimal _size;
            public decimal Size
            {
                get { return _size; }
                set { _size = value; }
            }

            string _name;
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            bool _bold;
            public bool Bold
            {
                get { return _bold; }
                set { _bold = value; }
            }
            #endregion

        }
#endregion
    }
}
