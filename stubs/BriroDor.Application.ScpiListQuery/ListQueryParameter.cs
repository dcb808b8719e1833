// Stand-in for the host platform's services: ListQueryParameter (BriroDor.Application.ScpiListQuery).
namespace BriroDor.Application.ScpiListQuery
{
    public class ListQueryParameter
    {
    }
}
