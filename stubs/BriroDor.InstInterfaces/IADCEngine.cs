// Stand-in for the host platform's data model: IADCEngine (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class IADCEngine
    {
    }
}
