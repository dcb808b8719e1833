// Stand-in for the host platform's VSA engine: TrcMapColorType (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcMapColorType
    {
    }
}
