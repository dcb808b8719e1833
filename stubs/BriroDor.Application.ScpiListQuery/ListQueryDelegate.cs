// Stand-in for the host platform's services: ListQueryDelegate (BriroDor.Application.ScpiListQuery).
namespace BriroDor.Application.ScpiListQuery
{
    public delegate void ListQueryDelegate();
}
