// Stand-in for the host platform's data model: ISAResourceManagerFactory (BriroDor.InstInterfaces), the service that
// hands out the resource managers of the host's named resource sets.
namespace BriroDor.InstInterfaces
{
    public class ISAResourceManagerFactory
    {
        // One resource manager per named resource set, made when first asked for.
        public global::BriroDor.InstInterfaces.ISAResourceManager GetResourceManager(string applicationName)
        {
            lock (_managers) return _managers.TryGetValue(applicationName ?? "", out var m) ? m : (_managers[applicationName ?? ""] = new global::BriroDor.InstInterfaces.ISAResourceManager());
        }
        readonly global::System.Collections.Generic.Dictionary<string, global::BriroDor.InstInterfaces.ISAResourceManager> _managers = new global::System.Collections.Generic.Dictionary<string, global::BriroDor.InstInterfaces.ISAResourceManager>();
    }
}
