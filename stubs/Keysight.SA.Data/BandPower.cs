// Stand-in for the host platform's data model: BandPower (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BandPower
    {
        public BandPower(global::BriroDor.Types.HwDataProvider hwDataProvider) { }
        public void Execute() { }
        public double Result { get; set; }
        public object TraceData { get; set; }
        public object Width { get; set; }
        public object XPosition { get; set; }
    }
}
