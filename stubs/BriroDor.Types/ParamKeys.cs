// Stand-in for the host platform's data model: ParamKeys (BriroDor.Types).
namespace BriroDor.Types
{
    public class ParamKeys
    {
    }
}
