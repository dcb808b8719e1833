// Stand-in for the host platform's services: SavableState (Common).
namespace Common
{
    public enum SavableState
    {
        None,
        RecallOnly,
    }
}
