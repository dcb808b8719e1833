// Stand-in for the host platform's command (SCPI) and UI layer: NumericSuffixDataElement (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    // The numeric suffix of a node ("TRACe2" gives 2), from MinValue up to MaxValue; a header without one gives 1, or
    // MinValue where the node asks for its minimum as the default or 1 is out of its range.
    public class NumericSuffixDataElement : IntDataElement
    {
        public NumericSuffixDataElement(int maxValue) : base(1, 1, maxValue) { }
        public bool UseMinimumAsDefault { get; set; }
    }
}
