// Stand-in for the host platform's VSA engine: TrcGraphType (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcGraphType
    {
    }
}
