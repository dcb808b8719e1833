// Stand-in for the host platform's command (SCPI) and UI layer: AccuracyFactory (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public static class AccuracyFactory
    {
        public static FixedAccuracy Fixed(int fixedDigits) { return new FixedAccuracy(fixedDigits); }
        public static ComplexAccuracy Complex(int significantDigits) { return new ComplexAccuracy(significantDigits, 0); }
        public static ComplexAccuracy Complex(int significantDigits, double fixedDigits) { return new ComplexAccuracy(significantDigits, (int)fixedDigits); }
        public static ComplexAccuracy Complex(BriroDor.Instrument.Shared.ComplexAllocation allocation) { return new ComplexAccuracy(allocation); }
        public static RelativeAccuracy Relative(int significantDigits) { return new RelativeAccuracy(significantDigits); }
    }
}
