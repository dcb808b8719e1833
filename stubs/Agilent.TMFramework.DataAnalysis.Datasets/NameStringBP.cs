// Stand-in for the host platform's services: NameStringBP (Agilent.TMFramework.DataAnalysis.Datasets).
namespace Agilent.TMFramework.DataAnalysis.Datasets
{
    public class NameStringBP
    {
        public static string SummaryParam => nameof(SummaryParam);
        public static string SummaryValue => nameof(SummaryValue);
    }
}
