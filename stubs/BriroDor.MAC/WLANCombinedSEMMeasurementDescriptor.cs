// Stand-in for the host platform's measurement engines and signal processing: WLANCombinedSEMMeasurementDescriptor (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WLANCombinedSEMMeasurementDescriptor
    {
        public string GetFormattedMeasurementResult(int p0, object p1) { return default; }
        public double GetMeasurementResult(int p0, object p1) { return default; }
        public WLANCombinedSEMMeasurementDescriptor(BriroDor.MAC.ArrayManagerObserver p0, object p1, System.Collections.Hashtable p2, object p3) { }
        public WLANCombinedSEMMeasurementDescriptor() { }
        public WLANCombinedSEMMeasurementDescriptor(BriroDor.MAC.ArrayManagerObserver p0, object p1, System.Collections.Hashtable p2, double p3) { }
    }
}
