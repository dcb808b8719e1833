// Stand-in for the host platform's data model: ISAResourceManagerFactory (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ISAResourceManagerFactory
    {
    }
}
