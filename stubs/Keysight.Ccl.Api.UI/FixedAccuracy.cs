// Stand-in for the host platform's command (SCPI) and UI layer: FixedAccuracy (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class FixedAccuracy : Accuracy
    {
        public FixedAccuracy(int fixedDigits) { FixedDigits = fixedDigits; }
    }
}
