// Stand-in for the host platform's services: NameStringNewMeas (Common).
namespace Common
{
    public class NameStringNewMeas
    {
    }
}
