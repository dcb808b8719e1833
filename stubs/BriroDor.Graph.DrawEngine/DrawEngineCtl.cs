// Stand-in for the host platform's graphs and drawing engine: DrawEngineCtl (BriroDor.Graph.DrawEngine), the
// Windows Forms graph control. It keeps the data, drawing, grid, annotation, map, marker and scale settings it
// is given in its parts, counts its refreshes, and draws nothing itself.
using BriroDor.Graph.DrawEngine.Wpf;

namespace BriroDor.Graph.DrawEngine
{
    public class DrawEngineCtl : System.Windows.Forms.UserControl, TallalorTrace.IMarkerLink
    {
        public Annotation CAnnotation { get; } = new Annotation();
        public Data CData { get; } = new Data();
        public Draw CDraw { get; } = new Draw();
        public Grid CGrid { get; } = new Grid();
        public Map CMap { get; } = new Map();
        public Markers CMarkers { get; } = new Markers();
        public Scale CScale { get; } = new Scale();
        public DrawEngineCtl() { CScale.CConvert.Owner = this; CScale.CInfo.Owner = this; }
        public DrawEngineCtl CtlBelow { get; set; }
        public IDataScan DataScan { get; set; }
        public int DebugMask { get; set; }
        public string DebugName { get; set; }
        public object DrawLimit { get; set; }
        public int DrawMutex { get; set; }
        public bool IsChanged { get; set; }
        public bool IsRefreshOnChanged { get; set; }
        public bool IsTopWindowVisible { get; set; }
        public bool IsWindowEnabled { get; set; }
        public IMarkerLink MarkerLink { get; set; }
        public int ScrollCountX { get; set; }
        public int ScrollCountY { get; set; }
        public int ScrollPageX { get; set; }
        public int ScrollPageY { get; set; }
        public int ScrollPosX { get; set; }
        public int ScrollPosY { get; set; }
        public object TraceAbove { get; set; }
        public event DrawAfterBackgroundEventHandler DrawAfterBackground;
        public event DrawAfterDataEventHandler DrawAfterData;
        public event DrawAfterMarkerEventHandler DrawAfterMarker;
        public event BriroDor.Utils.DrawAfterMarkerInxEventHandler DrawAfterMarkerInx;
        public event BriroDor.Utils.DrawBeforeBackgroundEventHandler DrawBeforeBackground;
        public event BriroDor.Utils.DrawBeforeMarkerEventHandler DrawBeforeMarker;
        public event BriroDor.Utils.DrawBeforeMarkerInxEventHandler DrawBeforeMarkerInx;
        public void CtlBelowClear() { CtlBelow = null; }
        public void Refresh(RefreshType what) { Refreshes++; IsChanged = false; }
        public void Refresh(TallalorTrace.TrcRefreshType what) { Refreshes++; IsChanged = false; }
        public int Refreshes { get; private set; }
        public void RefreshIfChanged() { if (IsChanged) Refresh(default(RefreshType)); }
        public void ScrollRefresh() { }
    }
}
