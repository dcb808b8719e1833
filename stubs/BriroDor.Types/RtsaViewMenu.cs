// Stand-in for the host platform's data model: RtsaViewMenu (BriroDor.Types).
namespace BriroDor.Types
{
    public class RtsaViewMenu
    {
    }
}
