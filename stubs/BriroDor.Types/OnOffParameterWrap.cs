// Stand-in for the host platform's data model: OnOffParameterWrap (BriroDor.Types).
namespace BriroDor.Types
{
    public class OnOffParameterWrap
    {
    }
}
