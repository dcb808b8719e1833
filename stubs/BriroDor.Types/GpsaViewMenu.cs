// Stand-in for the host platform's data model: GpsaViewMenu (BriroDor.Types).
namespace BriroDor.Types
{
    public class GpsaViewMenu
    {
    }
}
