// Stand-in for the host platform's services: NameStringMeas (Common).
namespace Common
{
    public class NameStringMeas
    {
    }
}
