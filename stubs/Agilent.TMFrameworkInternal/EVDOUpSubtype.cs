// Stand-in for the host platform's services: EVDOUpSubtype (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class EVDOUpSubtype
    {
    }
}
