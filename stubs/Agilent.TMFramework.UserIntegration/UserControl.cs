// Stand-in for the host platform's services: UserControl (Agilent.TMFramework.UserIntegration).
namespace Agilent.TMFramework.UserIntegration
{
    public class UserControl
    {
    }
}
