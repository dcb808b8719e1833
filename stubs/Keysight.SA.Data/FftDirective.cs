// Stand-in for the host platform's data model: FftDirective (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    /// <summary>
    /// Each method here does nothing; MaxFftChunkSize always returns 0.
    /// </summary>
    public class FftDirective
    {
        public FftDirective(global::Agilent.Physics.PhysicsRequestFactory factory, global::System.Collections.Hashtable platformData, global::BriroDor.MAC.IArrayManagerObserverImpl arrayManagerObserver, object configType, object acquisitionTech, bool p5) { }
        public void Configure(global::BriroDor.GPSA.SweepParms sweepParms, double p1, double p2) { }
        public void Dispose() { }
        public static double MaxFftChunkSize(global::System.Collections.Hashtable platformData) { return default(double); }
        public global::BriroDor.PlatformDatabase.FftSweepSpec Spec { get; set; }
    }
}
