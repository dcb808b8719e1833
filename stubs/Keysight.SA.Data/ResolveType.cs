// Stand-in for the host platform's data model: ResolveType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ResolveType
    {
        public static bool HasFlag(object p0) { return default(bool); }
        public static global::Keysight.SA.Data.ResolveType Adjusted { get; set; }
        public static global::Keysight.SA.Data.ResolveType ParameterRange { get; set; }
        public static object Uplevelotification { get; set; }
    }
}
