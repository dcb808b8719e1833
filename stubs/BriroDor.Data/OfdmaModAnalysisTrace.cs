// Stand-in for the host platform's data model: OfdmaModAnalysisTrace (BriroDor.Data).
namespace BriroDor.Data
{
    public class OfdmaModAnalysisTrace
    {
    }
}
