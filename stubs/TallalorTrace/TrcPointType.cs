// Stand-in for the host platform's VSA engine: TrcPointType (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcPointType
    {
    }
}
