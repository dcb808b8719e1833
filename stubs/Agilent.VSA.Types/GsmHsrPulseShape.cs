// Stand-in for the host platform's services: GsmHsrPulseShape (Agilent.VSA.Types).
namespace Agilent.VSA.Types
{
    public class GsmHsrPulseShape
    {
    }
}
