// Stand-in for the host platform's services: LteAnalysisBoundary (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class LteAnalysisBoundary
    {
        public static int NoRefSync { get; set; }
        public static int RefSync { get; set; }
    }
}
