// Stand-in for the host platform's data model: HighPassFilter (BriroDor.Types).
namespace BriroDor.Types
{
    public enum HighPassFilter
    {
        None,
        _Off,
        _50Hz,
        _300Hz,
        _400Hz,
    }
}
