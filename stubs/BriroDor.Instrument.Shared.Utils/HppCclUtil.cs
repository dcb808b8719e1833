// Stand-in for the host platform's physics and hardware layer: HppCclUtil (BriroDor.Instrument.Shared.Utils).
namespace BriroDor.Instrument.Shared.Utils
{
    public class HppCclUtil
    {
        public static global::Keysight.SA.Data.ImmediateAction ImmediateActionArray(global::BriroDor.Instrument.Shared.Utils.HppCclUtil.Delegate_int a0) => default;
        public static global::Keysight.SA.Data.ImmediateAction ImmediateActionArray(global::System.Action<int> a0) => default;
        public static void InsertListValue(object a0, int a1, double a2) { }
        public static void SetListValue(object a0, int a1, double a2) { }
        public static void StringParmArray(global::System.Action<int, string> a0, int a1, string a2, global::Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement a3, global::System.Func<int, string> a4, out global::Keysight.Ccl.Api.UI.Scpi.ScpiCommand a5, out global::Keysight.Ccl.Api.UI.Scpi.ScpiQuery a6) { a5 = default; a6 = default; }
        public static void StringParmArray(global::BriroDor.Instrument.Shared.Utils.HppCclUtil.Delegate_int_string a0, int a1, string a2, global::Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement a3, global::BriroDor.Instrument.Shared.Utils.HppCclUtil.str_Delegate_int a4, out global::Keysight.Ccl.Api.UI.Scpi.ScpiCommand a5, out global::Keysight.Ccl.Api.UI.Scpi.ScpiQuery a6) { a5 = default; a6 = default; }
        public delegate void Delegate();
        public class Delegate_int
        {
            public Delegate_int(global::System.Action<int> a0) { }
            public Delegate_int() { }
        }
        public class Delegate_int_string
        {
            public Delegate_int_string(global::System.Action<int, string> a0) { }
            public Delegate_int_string() { }
        }
        public class str_Delegate_int
        {
            public str_Delegate_int(global::System.Func<int, string> a0) { }
            public str_Delegate_int() { }
        }
    }
}
