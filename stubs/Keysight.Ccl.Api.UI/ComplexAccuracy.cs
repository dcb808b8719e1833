// Stand-in for the host platform's command (SCPI) and UI layer: ComplexAccuracy (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class ComplexAccuracy : Accuracy
    {
        public ComplexAccuracy(int significantDigits, int fixedDigits) { SignificantDigits = significantDigits; FixedDigits = fixedDigits; }
        public ComplexAccuracy(ulong significantDigits, int fixedDigits) : this((int)significantDigits, fixedDigits) { }
        public ComplexAccuracy(int significantDigits, Precision fixedDigits) : this(significantDigits, (int)fixedDigits) { }
        public ComplexAccuracy(BriroDor.Instrument.Shared.ComplexAllocation allocation) { Allocation = allocation; }
        public BriroDor.Instrument.Shared.ComplexAllocation? Allocation { get; }

        // Unlimited: no limit on the digits after the decimal point.
        public enum Precision
        {
            Unlimited = -1,
        }
    }
}
