// Stand-in for the host platform's command (SCPI) and UI layer: AllDepInfos (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class AllDepInfos
    {
        public static class ResolveStartMode
        {
            public const global::BriroDor.Types.DependencyResolveType ValueChange = global::BriroDor.Types.DependencyResolveType.ValueChange;
        }
    }
}
