// Stand-in for the host platform's services: ListNumericSuffixQueryDelegate (BriroDor.Application.ScpiListQuery).
namespace BriroDor.Application.ScpiListQuery
{
    public delegate void ListNumericSuffixQueryDelegate();
}
