// Stand-in for the host platform's services: CorrectionOnDepInfo (Agilent.TMFrameworkInternal.DataAnalysis).
namespace Agilent.TMFrameworkInternal.DataAnalysis
{
    public class CorrectionOnDepInfo
    {
    }
}
