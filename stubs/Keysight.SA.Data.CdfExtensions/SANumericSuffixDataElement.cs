// Stand-in for the host platform's data model: SANumericSuffixDataElement (Keysight.SA.Data.CdfExtensions),
// the numeric suffix of a SCPI node, counted from 0 or from 1 up to its maximum.
namespace Keysight.SA.Data.CdfExtensions
{
    public class SANumericSuffixDataElement : Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement
    {
        public SANumericSuffixDataElement(bool isZeroBased, double maxValue, bool p2) : base((int)maxValue)
        {
            IsZeroBased = isZeroBased;
            if (isZeroBased) { MinValue = 0; Value = 0; }
        }
        public bool IsZeroBased { get; set; }
    }
}
