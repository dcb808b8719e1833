// Stand-in for the host platform's VSA engine: TrcMkrRef (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcMkrRef
    {
    }
}
