// Stand-in for the host platform's data model: CalcCompPeakMethod (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class CalcCompPeakMethod
    {
        public static double[] ExecCompress(global::BriroDor.Graph.DrawEngine.CalcDataCompressType compressType, double p1, double length, double p3, int p4, object data, object dataLength, double freqResolution, bool p8) { return default(double[]); }
        public static double[] ExecCompress(global::BriroDor.Graph.DrawEngine.CalcDataCompressType compressType, double p1, double length, double p3, int p4, double[] data, int dataLength, double freqResolution, bool p8, bool p9) { return default(double[]); }
        public static double[] ExecPeaks(double threshold, double excursion, global::BriroDor.Types.CalcDataPeakType peakType, object trace, double traceLength, double xMagnifier, bool isComplex) { return default(double[]); }
        public static double MagSqToDBm(double magSq) { return default(double); }
    }
}
