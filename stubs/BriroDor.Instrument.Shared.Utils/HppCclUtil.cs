// Stand-in for the host platform's physics and hardware layer: HppCclUtil (BriroDor.Instrument.Shared.Utils).
namespace BriroDor.Instrument.Shared.Utils
{
    public class HppCclUtil
    {
        // An action key over an array of items: executing it calls back with the item's index.
        public static global::Keysight.SA.Data.ImmediateAction ImmediateActionArray(Delegate_int callback) => new global::Keysight.SA.Data.ImmediateAction { CallbackDelegate = callback, IsArray = true };
        public static void InsertListValue(object list, int index, double value) { }
        public static void SetListValue(object list, int index, double value) { }
        public static void StringParmArray(Delegate_int_string a0, int a1, string a2, global::Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement a3, str_Delegate_int a4, out global::Keysight.Ccl.Api.UI.Scpi.ScpiCommand a5, out global::Keysight.Ccl.Api.UI.Scpi.ScpiQuery a6) { a5 = default; a6 = default; }
        public delegate void Delegate();
        public delegate void Delegate_int(int index);
        public delegate void Delegate_int_string(int index, string value);
        public delegate string str_Delegate_int(int index);
    }
}
