// Stand-in for the host platform's services: Boolean (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class Boolean
    {
    }
}
