// Stand-in for the host platform's command (SCPI) and UI layer: RelativeAccuracy (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class RelativeAccuracy : Accuracy
    {
        public RelativeAccuracy(int significantDigits) { SignificantDigits = significantDigits; }
    }
}
