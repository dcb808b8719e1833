// Stand-in for the host platform's data model: doubleParameterWrap (BriroDor.Types).
namespace BriroDor.Types
{
    public class doubleParameterWrap
    {
    }
}
