// Stand-in for the host platform's command (SCPI) and UI layer: LinearRegression (Keysight.Ccl.Api.UI.Scpi).
using System;

namespace Keysight.Ccl.Api.UI.Scpi
{
    // The least-squares line y = Intercept + Slope * x through paired points; Degenerate when the x values do not spread.
    public class LinearRegression
    {
        public LinearRegression(double[] x, double[] y)
        {
            int n = Math.Min(x.Length, y.Length);
            double mx = 0, my = 0;
            for (int i = 0; i < n; i++) { mx += x[i]; my += y[i]; }
            if (n > 0) { mx /= n; my /= n; }
            double sxx = 0, sxy = 0;
            for (int i = 0; i < n; i++) { sxx += (x[i] - mx) * (x[i] - mx); sxy += (x[i] - mx) * (y[i] - my); }
            Degenerate = n < 2 || sxx == 0;
            Slope = Degenerate ? 0 : sxy / sxx;
            Intercept = my - Slope * mx;
        }

        public bool Degenerate { get; }
        public double Slope { get; private set; }
        public double Intercept { get; private set; }

        // Keeps the given slope and fits the intercept to the points.
        public void SetSlope(double slope, double[] x, double[] y)
        {
            int n = Math.Min(x.Length, y.Length);
            double sum = 0;
            for (int i = 0; i < n; i++) sum += y[i] - slope * x[i];
            Slope = slope;
            Intercept = n > 0 ? sum / n : 0;
        }

        public double f(double x) { return Intercept + Slope * x; }
    }
}
