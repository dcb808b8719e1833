// Stand-in for the host platform's VSA engine: TrcGridType (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcGridType
    {
    }
}
