// Stand-in for the host platform's data model: CalType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum CalType
    {
        UseSelectedCal,
        Internal,
        Manual,
        External,
        Basic,
        User,
        Auto,
        UserCal,
        InternalCal,
        OpenSource,
        Enr,
    }
}
