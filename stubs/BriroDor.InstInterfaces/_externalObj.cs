// Stand-in for the host platform's data model: _externalObj (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class _externalObj
    {
    }
}
