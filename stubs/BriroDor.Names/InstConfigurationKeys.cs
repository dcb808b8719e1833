// Stand-in for the host platform's services: InstConfigurationKeys (BriroDor.Names).
namespace BriroDor.Names
{
    public class InstConfigurationKeys
    {
    }
}
