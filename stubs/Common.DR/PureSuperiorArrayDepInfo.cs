// Stand-in for the host platform's data model: PureSuperiorArrayDepInfo (Common.DR).
namespace Common.DR
{
    public class PureSuperiorArrayDepInfo
    {
    }
}
