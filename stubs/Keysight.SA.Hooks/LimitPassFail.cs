// Stand-in for the host platform's services: LimitPassFail (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public enum LimitPassFail
    {
        Pass,
    }
}
