// Stand-in for the host platform's data model: CBlockList (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class CBlockList<T>
    {
    }
}
