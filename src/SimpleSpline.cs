/*
 * Samples a clamped (open uniform) B-spline through 2D control points. CalcBSpline builds an
 * integer knot vector with CalcIntervals, then at each evenly spaced parameter value CalcPoint
 * sums the control points weighted by Blend, a recursive B-spline basis function.
 */
namespace BriroDor.Measurements
{
    public class SimpleSpline
    {
        public class SpPoint
        {
            public double x;
            public double y;
        }

        /// <summary>
        /// t is the spline order and output must already hold m non-null points, which are filled
        /// in place. Example: 4 control points (n=3), t=3 and m=5 give knots 0,0,0,1,2,2,2, step
        /// 0.5 and v=0,0.5,1,1.5.
        /// </summary>
        public static void CalcBSpline(int t, SpPoint[] control, SpPoint[] output)
        {
            int n = control.Length - 1;
            int m = output.Length;

            SpPoint p = new SpPoint();

            int[] u = new int[n + t + 1];

            CalcIntervals(u, n, t);

            double v0 = (double)(n - t + 2) / (m - 1);
            double v = 0;

            for (int i = 0; i < m - 1; i++)
            {
                CalcPoint(u, n, t, v, control, ref p);
                output[i].x = p.x;
                output[i].y = p.y;
                v += v0;
            }
            // The last sample is copied from the final control point because the loop stops one
            // step short of the top knot.
            output[m - 1].x = control[n].x;
            output[m - 1].y = control[n].y;
        }

        /// <summary>
        /// Fills n+t+1 knots: t zeros, then 1 up to n-t+1, then n-t+2 repeated t times, which
        /// clamps the curve to its end control points.
        /// </summary>
        private static void CalcIntervals(int[] u, int n, int t)
        {
            for (int k = 0; k <= n + t; k++)
            {
                if (k < t)
                {
                    u[k] = 0;
                }
                else if (t <= k && k <= n)
                {
                    u[k] = k - t + 1;
                }
                else if (k > n)
                {
                    u[k] = n - t + 2;
                }
            }
        }

        private static void CalcPoint(int[] u, int n, int t, double v, SpPoint[] control, ref SpPoint output)
        {
            output.x = 0;
            output.y = 0;
            for (int k = 0; k <= n; k++)
            {
                double b = Blend(k, t, u, v);
                output.x += control[k].x * b;
                output.y += control[k].y * b;
            }
        }

        private static double Blend(int k, int t, int[] u, double v)
        {
            double value;

            // Order 1 uses half-open spans, so any v below the top knot lies in exactly one span
            // of nonzero length.
            if (t == 1)
            {
                if (u[k] <= v && v < u[k + 1])
                    value = 1;
                else
                    value = 0;
            }
            else
            {
                // Equal knots would make a denominator zero, so those terms are dropped; when both
                // pairs are equal, the basis value is zero.
                if (u[k + t - 1] == u[k] && u[k + t] == u[k + 1])
                {
                    value = 0;
                }
                else if (u[k + t - 1] == u[k])
                {
                    value = (u[k + t] - v) / (u[k + t] - u[k + 1]) * Blend(k + 1, t - 1, u, v);
                }
                else if (u[k + t] == u[k + 1])
                {
                    value = (v - u[k]) / (u[k + t - 1] - u[k]) * Blend(k, t - 1, u, v);
                }
                else
                {
                    value = (v - u[k]) / (u[k + t - 1] - u[k]) * Blend(k, t - 1, u, v) + (u[k + t] - v) / (u[k + t] - u[k + 1]) * Blend(k + 1, t - 1, u, v);
                }
            }

            return value;
        }

    }
}
