// Stand-in for the host platform's services: PassFail (Common).
namespace Common
{
    public class PassFail
    {
    }
}
