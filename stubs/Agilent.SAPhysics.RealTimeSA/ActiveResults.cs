// Stand-in for the host platform's physics and hardware layer: ActiveResults (Agilent.SAPhysics.RealTimeSA).
namespace Agilent.SAPhysics.RealTimeSA
{
    public class ActiveResults
    {
        public bool Equals(object p0) { return default; }
        public bool HasFlag(object p0) { return default; }
        public static Agilent.SAPhysics.RealTimeSA.ActiveResults Clrw { get; set; }
        public static Agilent.SAPhysics.RealTimeSA.ActiveResults Density { get; set; }
        public static object DensityTrace { get; set; }
        public static Agilent.SAPhysics.RealTimeSA.ActiveResults InternalDensity { get; set; }
        public static Agilent.SAPhysics.RealTimeSA.ActiveResults LevelTrigger { get; set; }
        public static object Peaktable { get; set; }
        public static Agilent.SAPhysics.RealTimeSA.ActiveResults PowerVsTime { get; set; }
        public static object Powergram { get; set; }
        public static Agilent.SAPhysics.RealTimeSA.ActiveResults RealTime { get; set; }
        public static object Spectrogram { get; set; }
        public static Agilent.SAPhysics.RealTimeSA.ActiveResults Spectrum { get; set; }
    }
}
