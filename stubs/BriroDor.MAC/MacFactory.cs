// Stand-in for the host platform's measurement engines and signal processing: MacFactory (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MacFactory
    {
        public object CreateMeasurement(string p0, object p1, object p2) { return default; }
        public BriroDor.Data.WiMaxOfdmaModAccMac CreateMeasurement(string p0, string p1, object p2, object p3) { return default; }
        public BriroDor.MAC.IMacSyncEngine CreateSyncMeasurement(string p0, string p1, string p2, object p3) { return default; }
        public BriroDor.Instrument.Shared.ErrorsAndWarningsTable GetErrorsAndWarnignsTable() { return default; }
    }
}
