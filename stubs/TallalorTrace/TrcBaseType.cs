// Stand-in for the host platform's VSA engine: TrcBaseType (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcBaseType
    {
    }
}
