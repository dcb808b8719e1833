// Stand-in for the host platform's services: NameStringTrace (Common).
namespace Common
{
    public class NameStringTrace
    {
    }
}
