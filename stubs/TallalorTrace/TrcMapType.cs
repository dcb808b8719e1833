// Stand-in for the host platform's VSA engine: TrcMapType (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcMapType
    {
    }
}
