// Stand-in for the host platform's data model: FftDirective (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class FftDirective
    {
        public FftDirective(global::Agilent.Physics.PhysicsRequestFactory p0, global::System.Collections.Hashtable p1, global::BriroDor.MAC.IArrayManagerObserverImpl p2, object p3, object p4, bool p5) { }
        public void Configure(global::BriroDor.GPSA.SweepParms p0, double p1, double p2) { }
        public void Dispose() { }
        public static double MaxFftChunkSize(global::System.Collections.Hashtable p0) { return default(double); }
        public global::BriroDor.PlatformDatabase.FftSweepSpec Spec { get; set; }
    }
}
