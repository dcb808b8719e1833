// Stand-in for the host platform's data model: AutoMan (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class AutoMan
    {
    }
}
