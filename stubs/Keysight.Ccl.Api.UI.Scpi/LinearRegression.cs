// Stand-in for the host platform's command (SCPI) and UI layer: LinearRegression (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class LinearRegression
    {
        public bool Degenerate { get; set; }
        public float f(float a0) { return default; }
        public LinearRegression(double[] a0, double[] a1) { }
        public void SetSlope(double a0, double[] a1, double[] a2) { }
        public double Slope { get; set; }
    }
}
