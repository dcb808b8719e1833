// Stand-in for the host platform's data model: TimeQualifiedCriteria (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum TimeQualifiedCriteria
    {
        Disabled,
        Equal,
        GreaterThan,
        LessThan,
        LessThanTime1,
        LessThanTime1MoreThanTime2,
        MoreThanTime1,
        MoreThanTime1LessThanTime2,
        None,
        NotApplicable,
        NotEqual,
        Off,
    }
}
