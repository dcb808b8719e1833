// Stand-in for the host platform's data model: SADepInfo (Common.DR).
namespace Common.DR
{
    public class SADepInfo
    {
    }
}
