// Stand-in for the host platform's services: ADemodUtils (BriroDor.Utility.HelperClasses).
namespace BriroDor.Utility.HelperClasses
{
    public class ADemodUtils
    {
    }
}
