// Stand-in for the host platform's services: DependencyPropertyNames (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class DependencyPropertyNames
    {
    }
}
