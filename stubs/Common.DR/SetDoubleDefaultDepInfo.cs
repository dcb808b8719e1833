// Stand-in for the host platform's data model: SetDoubleDefaultDepInfo (Common.DR).
namespace Common.DR
{
    public class SetDoubleDefaultDepInfo
    {
    }
}
