// Stand-in for the host platform's data model: Units (BriroDor.Types).
namespace BriroDor.Types
{
    public class Units
    {
    }
}
