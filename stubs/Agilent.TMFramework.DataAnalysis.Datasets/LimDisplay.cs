// Stand-in for the host platform's services: LimDisplay (Agilent.TMFramework.DataAnalysis.Datasets).
namespace Agilent.TMFramework.DataAnalysis.Datasets
{
    public class LimDisplay
    {
    }
}
