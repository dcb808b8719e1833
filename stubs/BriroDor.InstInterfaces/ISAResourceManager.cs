// Stand-in for the host platform's data model: ISAResourceManager (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ISAResourceManager
    {
    }
}
