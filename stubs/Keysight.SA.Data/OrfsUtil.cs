// Stand-in for the host platform's data model: OrfsUtil (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class OrfsUtil
    {
        public static void CompensateNonContTraceForException(global::BriroDor.MAC.m_spectrumTrace p0, object p1, object p2, global::BriroDor.MAC.m_limitMaskTrace p3, global::Keysight.SA.Data.m_limitMaskTrace2ForAdaptive p4, global::Keysight.SA.Data.m_limitMaskTrace3ForAdaptive p5, object p6, double p7, bool p8, object p9, object p10, int p11, int p12, int p13, object p14, double p15, double p16, double[] p17, double[] p18, double[] p19, int[] p20, int[] p21, double[] p22, double[] p23, int[] p24, int[] p25, double p26, global::BriroDor.Types.GsmMultiCarrierBtsClass p27) { }
        public static void CompensateTraceForException(global::BriroDor.MAC.m_spectrumTrace p0, object p1, global::BriroDor.MAC.m_limitMaskTrace p2, global::Keysight.SA.Data.m_limitMaskTrace2ForAdaptive p3, object p4, double p5, bool p6, object p7, object p8, int p9, int p10, int p11, object p12, double p13, double p14, double[] p15, double[] p16, double[] p17, int[] p18, int[] p19, double p20, global::BriroDor.Types.GsmMultiCarrierBtsClass p21) { }
        public static void GenerateLeftHalfOfSweptLimitMask(object p0, object p1, int p2, double p3, double p4, int p5, int p6, double[] p7, double[] p8, object p9, int p10, object p11, object p12) { }
        public static void GenerateRightHalfOfSweptLimitMask(object p0, object p1, int p2, double p3, double p4, int p5, int p6, double[] p7, double[] p8, object p9, int p10, object p11, object p12) { }
        public static void GetExceptionBandList(int p0, int p1, double[] p2, object p3, object p4, object p5, global::Keysight.SA.Data.IFrequencyParameterArray p6, int p7, int p8, double p9, global::System.Collections.Generic.List<global::BriroDor.MAC.Orfs.BandInfo> p10, global::System.Collections.Generic.List<global::BriroDor.MAC.Orfs.BandInfo> p11, object p12, object p13, object p14) { }
        public static void GetExceptionBandList(int p0, int p1, double[] p2, object p3, global::Keysight.SA.Data.IFrequencyParameterArray p4, int p5, int p6, double p7, global::System.Collections.Generic.List<global::BriroDor.MAC.Orfs.BandInfo> p8, global::System.Collections.Generic.List<global::BriroDor.MAC.Orfs.BandInfo> p9, global::System.Collections.Generic.List<global::BriroDor.MAC.Orfs.BandInfo> p10, global::System.Collections.Generic.List<global::BriroDor.MAC.Orfs.BandInfo> p11, object p12, object p13, object p14, object p15, object p16) { }
        public static global::System.Collections.Generic.List<global::BriroDor.MAC.Orfs.BandInfo> GetFailedbandInfoListForNarrowNonCont(object p0, object p1, double p2, int p3, int p4, bool p5, int p6, global::Keysight.SA.Data.IFrequencyParameterArray p7, int p8, double p9, bool p10) { return default(global::System.Collections.Generic.List<global::BriroDor.MAC.Orfs.BandInfo>); }
        public static int GetIndexFromBandCenterFreq(double p0, double p1, double p2, object p3) { return default(int); }
        public static double GetPointFrequency(double p0, global::BriroDor.Types.GsmCarrFreqAllocation p1, global::BriroDor.MAC.Orfs.NonContiguousRegion p2, global::Keysight.SA.Data.IFrequencyParameterArray p3, int p4, int p5, int p6, double p7) { return default(double); }
        public static void GetSpanAndSweptStartFreq(object p0, int p1, object p2, int p3, double p4, double[] p5, object p6, double p7, double p8, out double p9, out double p10) { p9 = default; p10 = default; }
        public static void GetSpanForNonContiguousAdaptive(bool p0, int p1, int p2, double p3, object p4, out double p5) { p5 = default; }
        public static bool IsResultSummary(object p0) { return default(bool); }
        public static bool IsWithinGivenBandCenteredAtCentreFreqOfIntermod(double p0, double p1, double[] p2) { return default(bool); }
        public static void SetLimitMaskTraceForException(global::Agilent.Common.MemoryManager.ArraySegmentEx<double> p0, double p1, int p2, int p3, global::BriroDor.Types.GsmMultiCarrierBtsClass p4) { }
        public static void SetViewSelectionData(global::Keysight.SA.Data.IEnumParameter<global::BriroDor.MAC.Orfs.MeasMethod> p0, global::Keysight.SA.Data.IIntParameter p1, object p2) { }
    }
}
