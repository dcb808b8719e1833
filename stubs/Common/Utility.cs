// Stand-in for the host platform's services: Utility (Common).
namespace Common
{
    public class Utility
    {
    }
}
