// Stand-in for the host platform's data model: TimeOffsetUnitType (BriroDor.Types).
namespace BriroDor.Types
{
    public class TimeOffsetUnitType
    {
    }
}
