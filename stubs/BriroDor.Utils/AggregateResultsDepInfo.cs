// Stand-in for the host platform's services: AggregateResultsDepInfo (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class AggregateResultsDepInfo
    {
    }
}
