// Stand-in for the host platform's services: NFComponentPreference (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public enum NFComponentPreference
    {
        Preferred,
    }
}
