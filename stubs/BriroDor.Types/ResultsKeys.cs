// Stand-in for the host platform's data model: ResultsKeys (BriroDor.Types).
namespace BriroDor.Types
{
    public class ResultsKeys
    {
        public static int RhoIqOffset;
    }
}
