// Stand-in for the host platform's services: AutoRangeAttenProtection (BriroDor.Names).
namespace BriroDor.Names
{
    public class AutoRangeAttenProtection
    {
    }
}
