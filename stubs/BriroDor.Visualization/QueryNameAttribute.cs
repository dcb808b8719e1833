// Stand-in for the host platform's services: QueryNameAttribute (BriroDor.Visualization).
namespace BriroDor.Visualization
{
    public class QueryNameAttribute
    {
    }
}
