// Stand-in for the host platform's swept analyzer engine: ParamPeakSearch (BriroDor.GPSA), a peak
// search over one trace: CalcMax finds its highest point; GetPeaksXYList lists the points above
// the threshold that stand out from their surroundings by the excursion, highest first.
using System;
using System.Collections.Generic;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    public class ParamPeakSearch
    {
        public bool EnableLoExclude { get; set; }
        public double Excursion { get; set; }
        public double Threshold { get; set; } = double.NegativeInfinity;
        public IXYData TargetTrace { get; set; }
        public XYPair Results { get; private set; } = new XYPair(double.NaN, double.NaN) { X = double.NaN, Y = double.NaN };

        public void CalcMax()
        {
            IXYData t = TargetTrace;
            if (t == null || t.NumPoints == 0) return;
            int n = Math.Min(t.NumPoints, t.Y.Length), best = 0;
            for (int i = 1; i < n; i++)
                if (t.Y[i] > t.Y[best]) best = i;
            double x = best < t.X.Length ? t.X[best] : t.FindX(best);
            Results = new XYPair(x, t.Y[best]) { X = x, Y = t.Y[best] };
        }

        public void GetPeaksXYList(List<XYPair> peaks)
        {
            peaks.Clear();
            IXYData t = TargetTrace;
            if (t == null) return;
            int n = Math.Min(t.NumPoints, Math.Min(t.X.Length, t.Y.Length));
            for (int i = 0; i < n; i++)
            {
                double y = t.Y[i];
                if (y <= Threshold) continue;
                if ((i > 0 && t.Y[i - 1] > y) || (i < n - 1 && t.Y[i + 1] >= y)) continue;
                double left = y, right = y;
                for (int j = i - 1; j >= 0 && t.Y[j] <= y; j--) left = Math.Min(left, t.Y[j]);
                for (int j = i + 1; j < n && t.Y[j] <= y; j++) right = Math.Min(right, t.Y[j]);
                if ((i > 0 && y - left < Excursion) || (i < n - 1 && y - right < Excursion)) continue;
                peaks.Add(new XYPair(t.X[i], y) { X = t.X[i], Y = y });
            }
            peaks.Sort((a, b) => b.Y.CompareTo(a.Y));
        }
    }
}
