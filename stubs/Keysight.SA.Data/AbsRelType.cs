// Stand-in for the host platform's data model: AbsRelType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum AbsRelType
    {
        ABS,
        Abs,
        Absolute,
        REL,
        Rel,
        Relative,
    }
}
