// Stand-in for the host platform's data model: DDemodMeasUtils (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class DDemodMeasUtils
    {
        public static double CalcPhase(object p0, object p1) { return default(double); }
        public static double CalcRms(global::Agilent.Common.MemoryManager.ArraySegmentEx<float> p0, bool resample) { return default(double); }
        public static void ConfigFskReferenceDeviation(global::BriroDor.MAC.DigitalDemod p0, global::Keysight.SA.Data.DataDictionary p1) { }
        public static void ConfigMacDecodeParameters(global::BriroDor.MAC.DigitalDemod p0, global::Keysight.SA.Data.DataDictionary p1) { }
        public static void DoCouplingForOffsetQpsk(object p0) { }
        public static object GenerateApskInitPhasePerRingArray(int p0, float[] p1) { return default(object); }
        public static object GenerateApskRelMagArray(int p0, float[] p1) { return default(object); }
        public static int GetBitsPerSymbol(object p0) { return default(int); }
        public static object GetClientCodeWordBits(global::Keysight.SA.Data.DataDictionary p0) { return default(object); }
        public static object GetClientMeasFilterCoef(global::Keysight.SA.Data.DataDictionary p0) { return default(object); }
        public static object GetClientRefFilterCoef(global::Keysight.SA.Data.DataDictionary p0) { return default(object); }
        public static object GetClientSyncPatternWordBits(global::Keysight.SA.Data.DataDictionary p0) { return default(object); }
        public static double GetNormalizationScaleFactor(global::Keysight.SA.Data.DataDictionary p0) { return default(double); }
        public static int GetNumberOfBitsPerSymbol(object p0) { return default(int); }
        public static int GetNumberOfLines(object p0) { return default(int); }
        public static int[] GetNumberOfStatesPerLine(object p0) { return default(int[]); }
        public static object GetRefConstlnIqPoints(global::Keysight.SA.Data.DataDictionary p0, object p1) { return default(object); }
        public static object GetStateBits(object p0, int p1, object p2, bool p3) { return default(object); }
        public static object GetSyncPatternWordBits(global::Keysight.SA.Data.DataDictionary p0) { return default(object); }
        public static bool HasMagErrorTrace(object p0) { return default(bool); }
        public static bool HasPhaseErrorTrace(object p0) { return default(bool); }
        public static bool Is2FskFormat(global::Keysight.SA.Data.DataDictionary p0) { return default(bool); }
        public static bool IsAskFormat(global::Keysight.SA.Data.DataDictionary p0) { return default(bool); }
        public static bool IsCosineMeasFilter(object p0) { return default(bool); }
        public static bool IsCosineRefFilter(object p0) { return default(bool); }
        public static bool IsCpmFmFormat(object p0) { return default(bool); }
        public static bool IsDvbQamFormat(object p0) { return default(bool); }
        public static bool IsEdgeFormat(object p0) { return default(bool); }
        public static bool IsFskFormat(global::Keysight.SA.Data.DataDictionary p0) { return default(bool); }
        public static bool IsGaussianMeasFilter(object p0) { return default(bool); }
        public static bool IsGaussianRefFilter(object p0) { return default(bool); }
        public static bool IsInTheFrequencyRange(double p0, double p1, double p2) { return default(bool); }
        public static bool IsIqModulation(object p0) { return default(bool); }
        public static bool IsMskType1Format(global::BriroDor.InstInterfaces.IDataDictionary p0) { return default(bool); }
        public static bool IsOffsetQpskFormat(object p0) { return default(bool); }
        public static bool IsOnlyBinaryInString(string p0) { return default(bool); }
        public static bool IsQamFormat(global::Keysight.SA.Data.DataDictionary p0) { return default(bool); }
        public static bool IsRfSpectrumTrace(object p0) { return default(bool); }
        public static bool IsShapedOqpskFormat(object p0) { return default(bool); }
        public static bool IsSpectrumTrace(object p0) { return default(bool); }
        public static bool IsSupportEqualizer(object p0) { return default(bool); }
        public static object PhaseRotate(object p0, double p1) { return default(object); }
        public static object Apco25HdqpskRcFilterCoefs { get; set; }
    }
}
