// Stand-in for the host platform's services: NameStringExm (Common).
namespace Common
{
    public class NameStringExm
    {
    }
}
