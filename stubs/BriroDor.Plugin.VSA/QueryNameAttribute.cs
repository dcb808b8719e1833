// Stand-in for the host platform's services: QueryNameAttribute (BriroDor.Plugin.VSA).
namespace BriroDor.Plugin.VSA
{
    public class QueryNameAttribute
    {
    }
}
