// Stand-in for the host platform's graphs and drawing engine: WlanRuArrangementIndex (BriroDor.Graph).
namespace BriroDor.Graph
{
    public class WlanRuArrangementIndex
    {
    }
}
