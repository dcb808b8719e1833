// Stand-in for the host platform's VSA engine: TrcStateType (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcStateType
    {
    }
}
