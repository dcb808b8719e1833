// Stand-in for the host platform's command (SCPI) and UI layer: Precision (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    // How many digits a value is resolved to: after the decimal point (fixed) and in all (significant).
    public class Precision
    {
        public Precision() { }
        public Precision(int significantDigits, int fixedDigits) { SignificantDigits = significantDigits; FixedDigits = fixedDigits; }
        public int FixedDigits { get; set; }
        public int SignificantDigits { get; set; }
    }
}
