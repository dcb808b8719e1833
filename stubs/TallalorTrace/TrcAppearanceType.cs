// Stand-in for the host platform's VSA engine: TrcAppearanceType (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcAppearanceType
    {
    }
}
