// Stand-in for the host platform's services: VisaInteropUtil (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class VisaInteropUtil
    {
    }
}
