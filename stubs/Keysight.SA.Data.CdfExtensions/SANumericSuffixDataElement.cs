// Stand-in for the host platform's data model: SANumericSuffixDataElement (Keysight.SA.Data.CdfExtensions).
namespace Keysight.SA.Data.CdfExtensions
{
    public class SANumericSuffixDataElement
    {
    }
}
