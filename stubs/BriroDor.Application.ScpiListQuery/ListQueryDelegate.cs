// Stand-in for the host platform's services: ListQueryDelegate (BriroDor.Application.ScpiListQuery),
// the handler of a list query that answers with the list.
namespace BriroDor.Application.ScpiListQuery
{
    public delegate global::Keysight.Ccl.Api.UI.ListValue ListQueryDelegate();
}
