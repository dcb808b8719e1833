// Stand-in for the host platform's services: _measReadFetch (BriroDor.Application).
namespace BriroDor.Application
{
    public class _measReadFetch
    {
        public static object OnUpdate(int a0) => default;
    }
}
