// Stand-in for the host platform's data model: AclrChannel (BriroDor.Types).
namespace BriroDor.Types
{
    public class AclrChannel
    {
    }
}
