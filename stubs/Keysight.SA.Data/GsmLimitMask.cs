// Stand-in for the host platform's data model: GsmLimitMask (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class GsmLimitMask
    {
        public static bool AddMinMaxTimePointsIfNeeded(bool p0, double[] p1, double[] p2, double[] p3, out int p4, out double[] p5, out double[] p6, out double[] p7) { p4 = default; p5 = default; p6 = default; p7 = default; return default(bool); }
        public static bool ContainsValueOf0(double[] p0) { return default(bool); }
        public static int ConvertLimitMaskToProperFormat(int p0, double[] p1, double[] p2, double[] p3, int p4, double[] p5, double[] p6, double[] p7, out double[] p8, out double[] p9, out double[] p10, out double[] p11, out double[] p12, out double[] p13) { p8 = default; p9 = default; p10 = default; p11 = default; p12 = default; p13 = default; return default(int); }
        public static void CopyCustomLimitMask(global::System.Collections.ArrayList p0, int p1, int p2, double[] p3, double[] p4, double[] p5, int p6, double[] p7, double[] p8, double[] p9) { }
        public static void CopyStandardLimitMask(global::System.Collections.ArrayList p0, object p1, global::BriroDor.Types.GsmRadioBand p2, global::BriroDor.Types.GsmBurstMode p3, global::BriroDor.Types.RadioDevice p4, global::BriroDor.Types.GsmHsrPulseShapeFilter p5, int p6, int p7) { }
        public static void CopyStandardLimitMask(global::System.Collections.ArrayList p0, object p1, global::BriroDor.Types.GsmRadioBand p2, global::BriroDor.Types.GsmBurstMode p3, global::BriroDor.Types.RadioDevice p4, global::BriroDor.Types.GsmHsrPulseShapeFilter p5, int p6, int p7, double p8, double p9, double p10, double p11) { }
        public static void CopyStandardLimitMask(global::System.Collections.ArrayList p0, object p1, global::BriroDor.Types.GsmRadioBand p2, global::BriroDor.Types.GsmBurstMode p3, global::BriroDor.Types.RadioDevice p4, global::BriroDor.Types.GsmHsrPulseShapeFilter p5, int p6, int p7, double p8, double p9, double p10, double p11, double p12) { }
        public static global::BriroDor.Types.GsmBurstMode GetBurstMode(global::BriroDor.Types.GsmBurstType p0, global::BriroDor.Types.GsmModSchemeType p1, global::BriroDor.Types.GsmHsrModSchemeType p2) { return default(global::BriroDor.Types.GsmBurstMode); }
        public static int GetStartRegionIndexOfUsefulPart(global::System.Collections.ArrayList p0, global::BriroDor.Types.GsmBurstMode p1) { return default(int); }
        public static int GetStopRegionIndexOfUsefulPart(global::System.Collections.ArrayList p0, global::BriroDor.Types.GsmBurstMode p1) { return default(int); }
        public static void PrepareResources(object p0) { }
        public static void ReleaseResources() { }
        public static void SetUpperRelLimitWithPcl(global::BriroDor.Types.GsmRadioBand p0, global::BriroDor.Types.GsmBurstMode p1, int p2, global::System.Collections.ArrayList p3) { }
    }
}
