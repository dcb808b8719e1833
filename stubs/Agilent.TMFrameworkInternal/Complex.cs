// Stand-in for the host platform's services: Complex (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class Complex
    {
    }
}
