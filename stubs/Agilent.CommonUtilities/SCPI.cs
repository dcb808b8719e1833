// Stand-in for the host platform's services: SCPI (Agilent.CommonUtilities).
namespace Agilent.CommonUtilities
{
    public class SCPI
    {
    }
}
