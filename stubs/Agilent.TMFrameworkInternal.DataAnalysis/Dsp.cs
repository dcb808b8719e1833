// Stand-in for the host platform's services: Dsp (Agilent.TMFrameworkInternal.DataAnalysis).
namespace Agilent.TMFrameworkInternal.DataAnalysis
{
    /// <summary>
    /// Every window and FFT overload here returns null for any input, so callers get no weighted or
    /// transformed data.
    /// </summary>
    public class Dsp
    {
        public static global::Agilent.TMFrameworkInternal.Complex[] Bartlett(global::Agilent.TMFrameworkInternal.Complex[] data) => default;
        public static double[] Bartlett(double[] data) => default;
        public static global::Agilent.TMFrameworkInternal.Complex[] Blackman(global::Agilent.TMFrameworkInternal.Complex[] data) => default;
        public static double[] Blackman(double[] data) => default;
        public static global::Agilent.TMFrameworkInternal.Complex[] FFT(global::Agilent.TMFrameworkInternal.Complex[] data) => default;
        public static global::Agilent.TMFrameworkInternal.Complex[] FFT(double[] data) => default;
        public static global::Agilent.TMFrameworkInternal.Complex[] Hamming(global::Agilent.TMFrameworkInternal.Complex[] data) => default;
        public static double[] Hamming(double[] data) => default;
        public static global::Agilent.TMFrameworkInternal.Complex[] Hanning(global::Agilent.TMFrameworkInternal.Complex[] data) => default;
        public static double[] Hanning(double[] data) => default;
        public static global::Agilent.TMFrameworkInternal.Complex[] Rectangular(global::Agilent.TMFrameworkInternal.Complex[] data) => default;
        public static double[] Rectangular(double[] data) => default;
    }
}
