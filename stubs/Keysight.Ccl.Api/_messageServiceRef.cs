// Stand-in for the host platform's command (SCPI) and UI layer: _messageServiceRef (Keysight.Ccl.Api).
namespace Keysight.Ccl.Api
{
    public class _messageServiceRef
    {
        public static void ClearStatusBit(object a0) { }
        public static void PostErrorMsg(global::Keysight.Ccl.Api.ScpiStatusNumber a0, string a1) { }
        public static void PostWarningMsg(global::Keysight.Ccl.Api.ScpiStatusNumber a0, object a1) { }
    }
}
