// Stand-in for the host platform's data model: PeakCriteriaType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum PeakCriteriaType
    {
        Amplitude,
        Maximum,
        SameAsNext,
    }
}
