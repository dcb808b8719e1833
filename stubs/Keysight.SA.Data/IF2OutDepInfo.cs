// Stand-in for the host platform's data model: IF2OutDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class IF2OutDepInfo : global::Common.DR.DependencyInfo
    {
    }
}
