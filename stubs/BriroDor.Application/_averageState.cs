// Stand-in for the host platform's services: _averageState (BriroDor.Application). The uses of this name are the
// inherited field of the measurement and serializer bases; this empty type is left only for references elsewhere.
namespace BriroDor.Application
{
    public class _averageState
    {
    }
}
