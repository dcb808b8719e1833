// Stand-in for the host platform's data model: ISAResourceManagerFactory (BriroDor.InstInterfaces), the service that
// hands out the resource managers of the host's named resource sets.
namespace BriroDor.InstInterfaces
{
    public class ISAResourceManagerFactory
    {
        // One resource manager per named resource set, made when first asked for.
        public global::BriroDor.InstInterfaces.ISAResourceManager GetResourceManager(string p0)
        {
            lock (_managers) return _managers.TryGetValue(p0 ?? "", out var m) ? m : (_managers[p0 ?? ""] = new global::BriroDor.InstInterfaces.ISAResourceManager());
        }
        readonly global::System.Collections.Generic.Dictionary<string, global::BriroDor.InstInterfaces.ISAResourceManager> _managers = new global::System.Collections.Generic.Dictionary<string, global::BriroDor.InstInterfaces.ISAResourceManager>();
    }
}
