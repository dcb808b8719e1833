// Stand-in for the host platform's services: AmpcorRfPortDepInfo (Agilent.TMFrameworkInternal.DataAnalysis).
namespace Agilent.TMFrameworkInternal.DataAnalysis
{
    public class AmpcorRfPortDepInfo
    {
    }
}
