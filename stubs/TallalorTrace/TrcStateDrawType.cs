// Stand-in for the host platform's VSA engine: TrcStateDrawType (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcStateDrawType
    {
    }
}
