// Stand-in for the host platform's services: PassFail (Common).
namespace Common
{
    public enum PassFail
    {
        Fail,
        Pass,
    }
}
