// Stand-in for the host platform's services: QueryNameAttribute (BriroDor.Plugin.VSA).
namespace BriroDor.Plugin.VSA
{
    public class QueryNameAttribute
    {
        public string GroupName { get; set; }
        public string ResultName { get; set; }
    }
}
