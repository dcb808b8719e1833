// Stand-in for the host platform's services: QueryNameAttribute (BriroDor.Plugin.VSA).
namespace BriroDor.Plugin.VSA
{
    [global::System.AttributeUsage(global::System.AttributeTargets.All, AllowMultiple = false)]
    public class QueryNameAttribute : global::System.Attribute
    {
        public string GroupName { get; set; }
        public string ResultName { get; set; }
    }
}
