// Stand-in for the host platform's services: StatusBar (BriroDor.Utility.HelperClasses).
namespace BriroDor.Utility.HelperClasses
{
    public class StatusBar
    {
    }
}
