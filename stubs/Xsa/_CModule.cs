// Stand-in for the host platform's services: _CModule (Xsa).
namespace Xsa
{
    public class _CModule
    {
    }
}
