// Stand-in for the host platform's data model: InputModeType (BriroDor.Types).
namespace BriroDor.Types
{
    public class InputModeType
    {
    }
}
