// Stand-in for the host platform's command (SCPI) and UI layer: DisplayBase (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class DisplayBase
    {
        public double XLeft { get; private set; }
        public double XRight { get; private set; }
        public double YBottom { get; private set; }
        public double YTop { get; private set; }
        public void SetUpXRange(double left, double right) { XLeft = left; XRight = right; }
        public void SetUpYRange(double bottom, double top) { YBottom = bottom; YTop = top; }
        // The numbers written under the left and right ends of the X axis.
        public Keysight.SA.Data.DoubleParameter XLeftText { get; } = new Keysight.SA.Data.DoubleParameter();
        public Keysight.SA.Data.DoubleParameter XRightText { get; } = new Keysight.SA.Data.DoubleParameter();
    }
}
