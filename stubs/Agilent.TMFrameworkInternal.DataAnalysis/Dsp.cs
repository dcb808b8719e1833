// Stand-in for the host platform's services: Dsp (Agilent.TMFrameworkInternal.DataAnalysis).
namespace Agilent.TMFrameworkInternal.DataAnalysis
{
    public class Dsp
    {
        public static global::Agilent.TMFrameworkInternal.Complex[] Bartlett(global::Agilent.TMFrameworkInternal.Complex[] a0) => default;
        public static double[] Bartlett(double[] a0) => default;
        public static global::Agilent.TMFrameworkInternal.Complex[] Blackman(global::Agilent.TMFrameworkInternal.Complex[] a0) => default;
        public static double[] Blackman(double[] a0) => default;
        public static global::Agilent.TMFrameworkInternal.Complex[] FFT(global::Agilent.TMFrameworkInternal.Complex[] a0) => default;
        public static global::Agilent.TMFrameworkInternal.Complex[] FFT(double[] a0) => default;
        public static global::Agilent.TMFrameworkInternal.Complex[] Hamming(global::Agilent.TMFrameworkInternal.Complex[] a0) => default;
        public static double[] Hamming(double[] a0) => default;
        public static global::Agilent.TMFrameworkInternal.Complex[] Hanning(global::Agilent.TMFrameworkInternal.Complex[] a0) => default;
        public static double[] Hanning(double[] a0) => default;
        public static global::Agilent.TMFrameworkInternal.Complex[] Rectangular(global::Agilent.TMFrameworkInternal.Complex[] a0) => default;
        public static double[] Rectangular(double[] a0) => default;
    }
}
