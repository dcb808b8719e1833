// Stand-in for the host platform's data model: ParameterArrayDepInfo (Common.DR).
namespace Common.DR
{
    public class ParameterArrayDepInfo
    {
    }
}
