// Stand-in for the host platform's data model: _parentApp (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class _parentApp
    {
    }
}
