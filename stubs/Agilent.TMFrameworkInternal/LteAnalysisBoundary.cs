// Stand-in for the host platform's services: LteAnalysisBoundary (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class LteAnalysisBoundary
    {
    }
}
