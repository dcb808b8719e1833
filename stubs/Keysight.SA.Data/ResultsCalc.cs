// Stand-in for the host platform's data model: ResultsCalc (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ResultsCalc
    {
        public static object SEM_OFFSET_NUMBER { get; set; }
    }
}
