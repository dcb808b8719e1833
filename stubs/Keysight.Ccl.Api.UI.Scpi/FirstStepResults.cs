// Stand-in for the host platform's command (SCPI) and UI layer: FirstStepResults (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class FirstStepResults
    {
        public bool HasFlag(object a0) { return default; }
        public static global::Keysight.Ccl.Api.UI.Scpi.FirstStepResults Inst { get; set; }
    }
}
