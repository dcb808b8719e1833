// Stand-in for the host platform's services: CommonLog (Agilent.Common).
namespace Agilent.Common
{
    public class CommonLog
    {
    }
}
