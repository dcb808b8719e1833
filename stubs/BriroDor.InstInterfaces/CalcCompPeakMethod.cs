// Stand-in for the host platform's data model: CalcCompPeakMethod (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class CalcCompPeakMethod
    {
        public static double[] ExecCompress(global::BriroDor.Graph.DrawEngine.CalcDataCompressType p0, double p1, double p2, double p3, int p4, object p5, object p6, double p7, bool p8) { return default(double[]); }
        public static double[] ExecCompress(global::BriroDor.Graph.DrawEngine.CalcDataCompressType p0, double p1, double p2, double p3, int p4, double[] p5, int p6, double p7, bool p8, bool p9) { return default(double[]); }
        public static double[] ExecPeaks(double p0, double p1, global::BriroDor.Types.CalcDataPeakType p2, object p3, double p4, double p5, bool p6) { return default(double[]); }
        public static double MagSqToDBm(double magSq) { return default(double); }
    }
}
