// Stand-in for the host platform's graphs and drawing engine: CarrierInfoDisplay (BriroDor.Graph).
namespace BriroDor.Graph
{
    public class CarrierInfoDisplay
    {
        public object[] CarrierInfoTable { get; set; }
        public object CarrierNumLeftLabel { get; set; }
        public object CarrierNumRightLabel { get; set; }
        public System.Windows.Forms.DockStyle Dock { get; set; }
        public object RefPowLeftValue { get; set; }
        public object RefPowRightValue { get; set; }
        public object RefPsdLeftLabel { get; set; }
        public object RefPsdPowLeftValue { get; set; }
        public object RefPsdPowRightValue { get; set; }
        public object RefPsdRightLabel { get; set; }
        public object RfBwValue { get; set; }
        public object TotalPowerValue { get; set; }
        public object TotalPsdLabel { get; set; }
        public object TotalPsdValue { get; set; }
        public void Invalidate(bool p0) { }
    }
}
