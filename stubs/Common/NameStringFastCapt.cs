// Stand-in for the host platform's services: NameStringFastCapt (Common).
namespace Common
{
    public class NameStringFastCapt
    {
    }
}
