// Stand-in for the host platform's services: ListNumericSuffixQueryDelegate (BriroDor.Application.ScpiListQuery),
// the handler of a list query that takes a numeric suffix and answers with the list.
namespace BriroDor.Application.ScpiListQuery
{
    public delegate global::Keysight.Ccl.Api.UI.ListValue ListNumericSuffixQueryDelegate(int numericSuffix);
}
