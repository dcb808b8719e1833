// Stand-in for the host platform's VSA engine: TrcAnnotType (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcAnnotType
    {
    }
}
