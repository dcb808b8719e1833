// Stand-in for the host platform's swept analyzer engine: the parts a GpsaEngine (BriroDor.GPSA)
// hands out: its markers, peak search, signal track, frequency counter, DRI trace handler and
// physics status.
using System;
using System.Collections.Generic;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    public class GpsaMarker : BriroDor.Graph.DrawEngine.Marker
    {
        public double DeltaZ { get; set; }
        public double Z { get; set; }
        private readonly GpsaEngine _engine;

        public GpsaMarker(GpsaEngine engine, int index)
        {
            _engine = engine;
            Index = index;
            TraceNum = 1;
            ZIndex = index;
        }

        public int Index { get; private set; }
        public BriroDor.Types.MarkerMode Mode { get; set; }
        public int TraceNum { get; set; }
        public int RefMarkerNum { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double XBucket { get; set; }
        public double Width { get; set; }
        public int ZIndex { get; set; }
        public bool IsFreqDomain { get; set; } = true;

        private UserTrace UserTrace
        {
            get
            {
                UserTrace[] traces = _engine.UserTraces;
                int i = TraceNum - 1;
                return i >= 0 && i < traces.Length ? traces[i] : null;
            }
        }

        public IXYData Trace { get { return UserTrace?.Result; } }
        private ITimePlots _plot;
        public ITimePlots Plot { get { return _plot ?? UserTrace?.Output; } set { _plot = value; } }

        /// <summary>
        /// The trace's value at the marker's bucket.
        /// </summary>
        public double YFromTrace
        {
            get
            {
                IXYData t = Trace;
                if (t == null || t.NumPoints == 0) return double.NaN;
                int b = Math.Max(0, Math.Min(t.NumPoints - 1, (int)Math.Round(XBucket)));
                return t.Y[b];
            }
        }

        // What the drawing engine keeps of the marker.
        public System.Drawing.Color Color { get; set; }
        public bool IsOnDataPoint { get; set; }
        public bool IsSetZDelayed { get; set; }
        public bool IsTrackPeak { get; set; }
        public bool IsVisible { get; set; }
        public bool Visible { get { return IsVisible; } set { IsVisible = value; } }
        public System.Drawing.Point Location { get; set; }
        public short PixHeight { get; set; }
        public short PixWide { get; set; }
        public short PixYOffset { get; set; }
        public int Position { get; set; }
        public BriroDor.Graph.DrawEngine.MkrRefType Reference { get; set; }
        public double ScanTime { get; set; }
        public double Seg { get; set; }
        public BriroDor.Graph.DrawEngine.MkrShapeType Shape { get; set; }
        public string Text { get; set; }
        public double YCustom { get; set; }

        BriroDor.Types.MarkerMode BriroDor.Graph.DrawEngine.Marker.Mode { get { return Mode; } set { Mode = value; } }
        IXYData BriroDor.Graph.DrawEngine.Marker.Trace { get { return Trace; } set { } }
        double BriroDor.Graph.DrawEngine.Marker.XBucket { get { return XBucket; } set { XBucket = value; } }
        void BriroDor.Graph.DrawEngine.Marker.MoveTo(TallalorTrace.TrcMkrMove move) { }
        void BriroDor.Graph.DrawEngine.Marker.MoveTo(BriroDor.Graph.DrawEngine.Wpf.MkrMoveType move) { }

        /// <summary>
        /// The marker reads its trace at its X: a delta marker its level less its reference's, a fixed one keeps its Y.
        /// </summary>
        internal void Read()
        {
            IXYData t = Trace;
            if (Mode == BriroDor.Types.MarkerMode.Off || Mode == BriroDor.Types.MarkerMode.Fixed || double.IsNaN(X) || t == null || t.NumPoints == 0) return;
            int b = 0;
            for (int i = 1; i < t.NumPoints; i++)
                if (Math.Abs(t.X[i] - X) < Math.Abs(t.X[b] - X)) b = i;
            XBucket = b;
            Y = t.Y[b];
            GpsaMarker reference = RefMarkerNum >= 1 && RefMarkerNum <= _engine.Markers.Length ? _engine.Markers[RefMarkerNum - 1] : null;
            if (Mode == BriroDor.Types.MarkerMode.Delta && reference != null && reference != this)
                Y -= reference.Mode == BriroDor.Types.MarkerMode.Delta ? reference.YFromTrace : reference.Y;
        }

        internal bool MoveToPeak()
        {
            IXYData t = Trace;
            if (t == null || t.NumPoints == 0) return false;
            int best = 0;
            for (int i = 1; i < t.NumPoints; i++)
                if (t.Y[i] > t.Y[best]) best = i;
            XBucket = best;
            X = t.X[best];
            Y = t.Y[best];
            return true;
        }
    }

    public class PeakSearchHandler
    {
        private readonly GpsaEngine _engine;
        private double _threshold = -90, _excursion = 6, _limitStart, _limitStop;
        private bool _thresholdOn, _excursionOn = true, _limitOn;

        public PeakSearchHandler(GpsaEngine engine)
        {
            _engine = engine;
            PeakSearchArray = new ParamPeakSearch[GpsaEngine.NumMarkers];
            for (int i = 0; i < PeakSearchArray.Length; i++)
                PeakSearchArray[i] = new ParamPeakSearch();
        }

        public bool ContPeakOn { get; set; }
        public int ContPeakMkrNum { get; set; }
        public object PeakCriteria { get; set; }
        public ParamPeakSearch[] PeakSearchArray { get; private set; }

        public void SetThreshold(double v) { _threshold = v; }
        public void SetThresholdOn(bool on) { _thresholdOn = on; }
        public void SetExcursion(double v) { _excursion = v; }
        public void SetExcursionOn(bool on) { _excursionOn = on; }
        public void SetLimitSearchStart(double v) { _limitStart = v; }
        public void SetLimitSearchStop(double v) { _limitStop = v; }
        public void SetLimitSearchState(bool on) { _limitOn = on; }

        public PeakSearchType DeterminePeakSearchType()
        {
            return PeakSearchType.NORMAL;
        }

        public void GetTracePeaks(List<XYPair> peaks, UserTrace trace)
        {
            GetTracePeaks(peaks, trace, _thresholdOn ? _threshold : double.NegativeInfinity, _excursionOn ? _excursion : 0);
        }

        /// <summary>
        /// The trace's peaks from the highest down: points above the threshold that rise and fall
        /// by at least the excursion, inside the search limits when they are on.
        /// </summary>
        public void GetTracePeaks(List<XYPair> peaks, UserTrace trace, double threshold, double excursion)
        {
            peaks.Clear();
            IXYData t = trace?.Result;
            if (t == null) return;
            int n = Math.Min(t.NumPoints, Math.Min(t.X.Length, t.Y.Length));
            for (int i = 0; i < n; i++)
            {
                double y = t.Y[i];
                if (y <= threshold) continue;
                if (_limitOn && (t.X[i] < _limitStart || t.X[i] > _limitStop)) continue;
                if ((i > 0 && t.Y[i - 1] > y) || (i < n - 1 && t.Y[i + 1] >= y)) continue;
                double leftMin = y, rightMin = y;
                for (int j = i - 1; j >= 0 && t.Y[j] <= y; j--) leftMin = Math.Min(leftMin, t.Y[j]);
                for (int j = i + 1; j < n && t.Y[j] <= y; j++) rightMin = Math.Min(rightMin, t.Y[j]);
                if (y - leftMin < excursion && i > 0) continue;
                if (y - rightMin < excursion && i < n - 1) continue;
                peaks.Add(new XYPair(t.X[i], y) { X = t.X[i], Y = y });
            }
            peaks.Sort((a, b) => b.Y.CompareTo(a.Y));
        }

        /// <summary>
        /// The peaks, and for each one its distance (Y) from the limit line at the peak's X.
        /// </summary>
        public void GetTracePeaks(List<XYPair> peaks, UserTrace trace, List<XYPair> deltas, BriroDor.Visuals.LimitHandler.Limit limit)
        {
            GetTracePeaks(peaks, trace);
            deltas.Clear();
            foreach (XYPair p in peaks)
            {
                double dy = p.Y - LimitAt(limit, p.X);
                deltas.Add(new XYPair(p.X, dy) { X = p.X, Y = dy });
            }
        }

        // The limit line's value at x: linear between its points, flat beyond its ends, with its offsets.
        private static double LimitAt(BriroDor.Visuals.LimitHandler.Limit limit, double x)
        {
            XYList xy = limit?.XY;
            if (xy == null || xy.Length == 0) return xy == null ? 0 : xy.DefaultValue;
            x -= limit.XOffset;
            int n = xy.Length;
            double y = xy[n - 1].Y;
            if (x <= xy[0].X) y = xy[0].Y;
            else
                for (int i = 1; i < n; i++)
                {
                    XYPair a = xy[i - 1], b = xy[i];
                    if (x > b.X) continue;
                    y = b.X == a.X ? b.Y : a.Y + (b.Y - a.Y) * (x - a.X) / (b.X - a.X);
                    break;
                }
            return y + limit.YOffset;
        }
    }

    public class SignalTrack
    {
        private readonly GpsaEngine _engine;

        public SignalTrack(GpsaEngine engine) { _engine = engine; }

        public bool Active { get; set; }
        public bool Valid { get; private set; }
        public double XReference { get; set; }
        public double YReference { get; set; }

        /// <summary>
        /// Follows the signal: the reference moves to the peak of marker 1's trace when that peak
        /// is within 3 dB of the reference level.
        /// </summary>
        public void Execute()
        {
            Valid = false;
            if (!Active) return;
            GpsaMarker m = _engine.Markers[0];
            IXYData t = m.Trace;
            if (t == null || t.NumPoints == 0) return;
            int best = 0;
            for (int i = 1; i < t.NumPoints; i++) if (t.Y[i] > t.Y[best]) best = i;
            if (!double.IsNaN(YReference) && Math.Abs(t.Y[best] - YReference) > 3) return;
            XReference = t.X[best];
            YReference = t.Y[best];
            Valid = true;
        }
    }

    public class FreqCntHandler
    {
        private readonly GpsaEngine _engine;

        public FreqCntHandler(GpsaEngine engine)
        {
            _engine = engine;
            Results = new double[GpsaEngine.NumMarkers];
        }

        public bool CounterOn { get; set; }
        public double GateTime { get; set; }
        public double MinFreq { get; set; }
        public double MaxFreq { get; set; }
        public int SelectedMarker { get; set; }
        public double[] Results { get; private set; }
    }

    /// <summary>
    /// The result of a marker's band function: the power in the band of the marker's width
    /// around it (dBm), averaged over the band's buckets.
    /// </summary>
    public class BandFunction
    {
        public bool Valid { get; set; }
        public double Result { get; set; }

        public void Compute(GpsaMarker marker)
        {
            IXYData t = marker.Trace;
            Valid = false;
            if (t == null || t.NumPoints == 0) return;
            int half = t.BucketSize > 0 ? (int)(marker.Width / t.BucketSize / 2) : 0;
            int bucket = (int)Math.Round(marker.XBucket), first = Math.Max(0, bucket - half), last = Math.Min(t.NumPoints - 1, bucket + half);
            double sum = 0;
            for (int i = first; i <= last; i++) sum += Math.Pow(10, t.Y[i] / 10);
            Result = 10 * Math.Log10(sum / (last - first + 1));
            Valid = true;
        }
    }

    public class DRITraceHandler
    {
        public bool DRIState { get; set; }
    }

    public class PhysicsStatusProvider
    {
        public event EventHandler Complete;

        public bool IsSimulatedServer { get; set; } = true;
        public bool AdcOverload { get; set; }
        public bool LOUnlock { get; set; }
        public bool RFPreselOverload { get; set; }
        public bool UsbPreampOverload { get; set; }
        public int FreqRefLockState { get; set; }

        public bool AdcOverloadStatus() { return AdcOverload; }
        public bool LOUnlockStatus() { return LOUnlock; }
        public bool RFPreselInputOverload() { return RFPreselOverload; }
        public bool UsbPreampOverloadStatus() { return UsbPreampOverload; }
        public int FreqRefLock() { return FreqRefLockState; }

        public void OnComplete() { Complete?.Invoke(this, EventArgs.Empty); }
    }
}
