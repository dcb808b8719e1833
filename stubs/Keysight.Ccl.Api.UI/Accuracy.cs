// Stand-in for the host platform's command (SCPI) and UI layer: Accuracy (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public abstract class Accuracy : Precision
    {
        public static FixedAccuracy Fixed(int fixedDigits) { return new FixedAccuracy(fixedDigits); }
        public static ComplexAccuracy Complex(int significantDigits) { return new ComplexAccuracy(significantDigits, 0); }
    }
}
