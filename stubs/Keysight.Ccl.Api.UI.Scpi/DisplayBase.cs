// Stand-in for the host platform's command (SCPI) and UI layer: DisplayBase (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class DisplayBase
    {
        public void SetUpXRange(double a0, double a1) { }
        public void SetUpYRange(double a0, double a1) { }
        public object XLeftText { get; set; }
        public object XRightText { get; set; }
    }
}
