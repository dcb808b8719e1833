// Stand-in for the host platform's VSA engine: TrcSclLimit (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcSclLimit
    {
    }
}
