// Stand-in for the host platform's graphs and drawing engine: DrawEngineCtl (BriroDor.Graph.DrawEngine.Wpf). A WPF element.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    /// <summary>
    /// A WPF element that creates its annotation, data, draw, grid, map, markers and scale parts
    /// with itself. Its constructor points the scale's converter and info at this control, so their
    /// conversions read its traces, scale and its own float Width and Height. Most members only
    /// hold what they are given. Each Refresh overload adds one to Refreshes and clears IsChanged,
    /// while the other methods do nothing or return default values.
    /// </summary>
    public class DrawEngineCtl : System.Windows.FrameworkElement, TallalorTrace.IMarkerLink
    {
        public bool AutoScroll { get; set; }
        public System.Drawing.Size AutoScrollMinSize { get; set; }
        public object BackColor { get; set; }
        public System.Windows.Media.SolidColorBrush Background { get; set; }
        public object BorderStyle { get; set; }
        public Annotation CAnnotation { get; } = new Annotation();
        public Data CData { get; } = new Data();
        public Draw CDraw { get; } = new Draw();
        public Grid CGrid { get; } = new Grid();
        public Map CMap { get; } = new Map();
        public Markers CMarkers { get; } = new Markers();
        public Scale CScale { get; } = new Scale();
        public DrawEngineCtl() { CScale.CConvert.Owner = this; CScale.CInfo.Owner = this; }
        public System.Drawing.Rectangle ClientRectangle { get; set; }
        public BriroDor.Graph.DrawEngine.Wpf.DrawEngineCtl CtlBelow { get; set; }
        public IDataScan DataScan { get; set; }
        public int DebugMask { get; set; }
        public string DebugName { get; set; }
        public object DrawLimit { get; set; }
        public int DrawMutex { get; set; }
        public System.Drawing.Font Font { get; set; }
        public System.Windows.Media.FontFamily FontFamily { get; set; }
        public double FontSize { get; set; }
        public System.Windows.FontStyle FontStyle { get; set; }
        public System.Windows.FontWeight FontWeight { get; set; }
        public object ForeColor { get; set; }
        public System.Windows.Media.SolidColorBrush Foreground { get; set; }
        public System.IntPtr Handle { get; set; }
        public new float Height { get; set; }
        public bool IsChanged { get; set; }
        public bool IsRefreshOnChanged { get; set; }
        public bool IsTopWindowVisible { get; set; }
        public new bool IsVisible { get; set; }
        public bool IsWindowEnabled { get; set; }
        public IMarkerLink MarkerLink { get; set; }
        public int ScrollCountX { get; set; }
        public int ScrollCountY { get; set; }
        public int ScrollPageX { get; set; }
        public int ScrollPageY { get; set; }
        public int ScrollPosX { get; set; }
        public int ScrollPosY { get; set; }
        public object TraceAbove { get; set; }
        public new System.Windows.Visibility Visibility { get; set; }
        public bool Visible { get; set; }
        public new float Width { get; set; }
        public event System.EventHandler DoubleClick;
        public event DrawAfterBackgroundEventHandler DrawAfterBackground;
        public event DrawAfterDataEventHandler DrawAfterData;
        public event DrawAfterMarkerEventHandler DrawAfterMarker;
        public event DrawAfterMarkerInxEventHandler DrawAfterMarkerInx;
        public event DrawBeforeBackgroundEventHandler DrawBeforeBackground;
        public event DrawBeforeMarkerEventHandler DrawBeforeMarker;
        public event DrawBeforeMarkerInxEventHandler DrawBeforeMarkerInx;
        public event System.Windows.Input.MouseButtonEventHandler MouseDoubleClick;
        public event System.EventHandler Resize;
        public System.Drawing.Graphics CreateGraphics() { return default; }
        public void CtlBelowClear() { }
        public void Refresh(BriroDor.Graph.DrawEngine.RefreshType what) { Refreshes++; IsChanged = false; }
        public void Refresh(TallalorTrace.TrcRefreshType what) { Refreshes++; IsChanged = false; }
        public int Refreshes { get; private set; }
        public void RefreshIfChanged() { }
        public void ScrollRefresh() { }
    }
}
