// Stand-in for the host platform's data model: ISAResourceManagerFactory (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ISAResourceManagerFactory
    {
        public global::BriroDor.InstInterfaces.ISAResourceManager GetResourceManager(string p0) { return default(global::BriroDor.InstInterfaces.ISAResourceManager); }
    }
}
