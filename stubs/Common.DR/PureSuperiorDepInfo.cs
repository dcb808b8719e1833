// Stand-in for the host platform's data model: PureSuperiorDepInfo (Common.DR).
namespace Common.DR
{
    public class PureSuperiorDepInfo
    {
    }
}
