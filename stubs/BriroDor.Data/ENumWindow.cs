// Stand-in for the host platform's data model: ENumWindow (BriroDor.Data).
namespace BriroDor.Data
{
    public class ENumWindow
    {
    }
}
