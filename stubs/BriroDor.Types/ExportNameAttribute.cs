// Stand-in for the host platform's data model: ExportNameAttribute (BriroDor.Types).
namespace BriroDor.Types
{
    public class ExportNameAttribute
    {
    }
}
