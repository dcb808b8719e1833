// Stand-in for the host platform's data model: _dic (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class _dic
    {
    }
}
