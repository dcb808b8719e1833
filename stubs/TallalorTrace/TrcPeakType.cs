// Stand-in for the host platform's VSA engine: TrcPeakType (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcPeakType
    {
    }
}
