// Stand-in for the host platform's data model: SANumericSuffixDataElement (Keysight.SA.Data.CdfExtensions).
namespace Keysight.SA.Data.CdfExtensions
{
    public class SANumericSuffixDataElement
    {
        public SANumericSuffixDataElement(bool p0, double p1, bool p2) { }
        public bool IsZeroBased { get; set; }
    }
}
