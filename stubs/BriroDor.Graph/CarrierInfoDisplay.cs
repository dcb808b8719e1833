// Stand-in for the host platform's graphs and drawing engine: CarrierInfoDisplay (BriroDor.Graph).
namespace BriroDor.Graph
{
    public class CarrierInfoDisplay : System.Windows.Forms.UserControl
    {
        public CarrierInfoTable CarrierInfoTable { get; } = new CarrierInfoTable();
        public System.Windows.Forms.Label CarrierNumLeftLabel { get; } = new System.Windows.Forms.Label();
        public System.Windows.Forms.Label CarrierNumRightLabel { get; } = new System.Windows.Forms.Label();
        public BriroDor.Graph.TextDisplay RefPowLeftValue { get; } = new BriroDor.Graph.TextDisplay();
        public BriroDor.Graph.TextDisplay RefPowRightValue { get; } = new BriroDor.Graph.TextDisplay();
        public System.Windows.Forms.Label RefPsdLeftLabel { get; } = new System.Windows.Forms.Label();
        public BriroDor.Graph.TextDisplay RefPsdPowLeftValue { get; } = new BriroDor.Graph.TextDisplay();
        public BriroDor.Graph.TextDisplay RefPsdPowRightValue { get; } = new BriroDor.Graph.TextDisplay();
        public System.Windows.Forms.Label RefPsdRightLabel { get; } = new System.Windows.Forms.Label();
        public BriroDor.Graph.TextDisplay RfBwValue { get; } = new BriroDor.Graph.TextDisplay();
        public BriroDor.Graph.TextDisplay TotalPowerValue { get; } = new BriroDor.Graph.TextDisplay();
        public System.Windows.Forms.Label TotalPsdLabel { get; } = new System.Windows.Forms.Label();
        public BriroDor.Graph.TextDisplay TotalPsdValue { get; } = new BriroDor.Graph.TextDisplay();
    }
}
