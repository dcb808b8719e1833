// Stand-in for the host platform's data model: ResultsCalc (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ResultsCalc
    {
    }
}
