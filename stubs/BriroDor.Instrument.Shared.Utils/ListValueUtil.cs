// Stand-in for the host platform's physics and hardware layer: ListValueUtil (BriroDor.Instrument.Shared.Utils).
namespace BriroDor.Instrument.Shared.Utils
{
    public class ListValueUtil
    {
        public static void Copy(object a0, global::Agilent.Common.MemoryManager.ArraySegmentEx<float> a1) { }
        public static void Copy(object a0, ref global::Agilent.Common.MemoryManager.SpannedArray<float> a1) { }
        public static void Copy<T1, T2>(object a0, global::Agilent.Common.MemoryManager.ArraySegmentEx<T1> a1) { }
        public static object CopyAndGetListValue(object a0, global::Keysight.NativeMemory.Arrays.SingleArray a1) => default;
        public static global::Keysight.Ccl.Api.UI.ListValue CopyAndGetSAListValue(global::Agilent.Common.MemoryManager.ArraySegmentEx<float> a0, global::Agilent.Common.MemoryManager.ArraySegmentEx<float> a1) => default;
        public static global::Keysight.Ccl.Api.UI.ListValue CopyAndGetSAListValue(global::Agilent.Common.MemoryManager.ArraySegmentEx<float> a0, global::Agilent.Common.MemoryManager.ArraySegmentEx<double> a1) => default;
        public static global::Keysight.Ccl.Api.UI.ListValue CopyAndGetSAListValue(global::Agilent.Common.MemoryManager.ArraySegmentEx<double> a0, global::Agilent.Common.MemoryManager.ArraySegmentEx<double> a1) => default;
        public static global::Keysight.Ccl.Api.UI.ListValue CopyAndGetSAListValue(float[] a0, global::Agilent.Common.MemoryManager.ArraySegmentEx<float> a1) => default;
        public static global::Keysight.Ccl.Api.UI.ListValue CopyAndGetSAListValue(global::Common.MemoryManager.ArraySegmentEx<float> a0, global::Common.MemoryManager.ArraySegmentEx<float> a1) => default;
        public static global::Keysight.Ccl.Api.UI.ListValue CopyAndGetSAListValue(global::Agilent.Common.MemoryManager.IArraySegmentEx<double> a0, global::Agilent.Common.MemoryManager.ArraySegmentEx<float> a1) => default;
        public static global::Keysight.Ccl.Api.UI.ListValue CopyAndGetSAListValue(global::Common.MemoryManager.ArraySegmentEx<double> a0, global::Common.MemoryManager.ArraySegmentEx<double> a1) => default;
        public static global::Keysight.Ccl.Api.UI.ListValue CopyAndGetSAListValue(double[] a0, global::Agilent.Common.MemoryManager.ArraySegmentEx<float> a1) => default;
        public static global::Keysight.SA.Data.SAListValue<T1> CopyAndGetSAListValue<T1, T2>(global::Agilent.Common.MemoryManager.ArraySegmentEx<T1> a0, global::Agilent.Common.MemoryManager.ArraySegmentEx<T1> a1) => default;
        public static global::Keysight.SA.Data.SAListValue<T1> CopyAndGetSAListValue<T1, T2>(global::Agilent.Common.MemoryManager.ArraySegmentEx<T1> a0, global::Agilent.Common.MemoryManager.ArraySegmentEx<T2> a1) => default;
        public static global::Keysight.SA.Data.SAListValue<T1> CopyAndGetSAListValue<T1, T2>(global::Agilent.Common.MemoryManager.IArraySegmentEx<T1> a0, global::Agilent.Common.MemoryManager.IArraySegmentEx<T1> a1) => default;
        public static global::Keysight.SA.Data.SAListValue<T1> CopyAndGetSAListValue<T1, T2>(T1[] a0, global::Agilent.Common.MemoryManager.ArraySegmentEx<T2> a1) => default;
        public static void Fill(global::Agilent.Common.MemoryManager.ArraySegmentEx<float> a0, float a1) { }
        public static void Fill(global::Agilent.Common.MemoryManager.ArraySegmentEx<double> a0, double a1) { }
        public static void Fill(double[] a0, double a1) { }
        public static void Fill<T>(global::Agilent.Common.MemoryManager.ArraySegmentEx<T> a0, T a1) { }
        public static global::Keysight.Ccl.Api.UI.ListValue GetSAListValue(global::Agilent.Common.MemoryManager.ArraySegmentEx<float> a0) => default;
        public static global::Keysight.Ccl.Api.UI.ListValue GetSAListValue(global::Agilent.Common.MemoryManager.ArraySegmentEx<double> a0) => default;
        public static global::Keysight.Ccl.Api.UI.ListValue GetSAListValue(global::Agilent.Common.MemoryManager.IArraySegmentEx<float> a0) => default;
        public static global::Keysight.Ccl.Api.UI.ListValue GetSAListValue(global::BriroDor.MAC.m_limitMaskTrace a0) => default;
        public static global::Keysight.Ccl.Api.UI.ListValue GetSAListValue(global::BriroDor.MAC.m_spectrumTrace a0) => default;
        public static global::Keysight.Ccl.Api.UI.ListValue GetSAListValue(global::Agilent.Common.MemoryManager.IArraySegmentEx<double> a0) => default;
        public static global::Keysight.SA.Data.SAListValue GetSAListValue<T>(global::Agilent.Common.MemoryManager.ArraySegmentEx<T> a0) => default;
        public static global::Keysight.SA.Data.SAListValue GetSAListValue<T>(global::Agilent.Common.MemoryManager.IArraySegmentEx<T> a0) => default;
        public static global::Keysight.SA.Data.SAListValue GetSAListValue<T>(global::Common.MemoryManager.IArraySegmentEx<T> a0) => default;
    }
}
