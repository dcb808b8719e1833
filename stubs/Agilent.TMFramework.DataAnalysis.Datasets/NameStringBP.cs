// Stand-in for the host platform's services: NameStringBP (Agilent.TMFramework.DataAnalysis.Datasets).
namespace Agilent.TMFramework.DataAnalysis.Datasets
{
    public class NameStringBP
    {
        public static object SummaryParam { get; set; }
        public static object SummaryValue { get; set; }
    }
}
