// Stand-in for the host platform's VSA engine: TrcCodeOrder (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcCodeOrder
    {
    }
}
