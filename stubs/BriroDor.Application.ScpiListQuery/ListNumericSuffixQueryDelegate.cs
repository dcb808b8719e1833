// Stand-in for the host platform's services: ListNumericSuffixQueryDelegate (BriroDor.Application.ScpiListQuery),
// the handler of a list query that takes a numeric suffix and answers with the list. It wraps the handler
// and hands it on as the command layer's list query delegate.
namespace BriroDor.Application.ScpiListQuery
{
    public sealed class ListNumericSuffixQueryDelegate
    {
        private readonly global::Keysight.Ccl.Api.UI.Scpi.ScpiListQuery.ListNumericSuffixQueryDelegate _query;
        public ListNumericSuffixQueryDelegate(global::Keysight.Ccl.Api.UI.Scpi.ScpiListQuery.ListNumericSuffixQueryDelegate query) { _query = query; }
        public static implicit operator global::Keysight.Ccl.Api.UI.Scpi.ScpiListQuery.ListNumericSuffixQueryDelegate(ListNumericSuffixQueryDelegate d) { return d == null ? null : d._query; }
    }
}
