// Stand-in for the host platform's services: Misc (Agilent.Common).
namespace Agilent.Common
{
    public class Misc
    {
    }
}
