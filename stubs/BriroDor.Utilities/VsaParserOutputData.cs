// Stand-in for the host platform's services: VsaParserOutputData (BriroDor.Utilities).
namespace BriroDor.Utilities
{
    public class VsaParserOutputData
    {
    }
}
