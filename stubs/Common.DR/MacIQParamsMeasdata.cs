// Stand-in for the host platform's data model: MacIQParamsMeasdata (Common.DR).
namespace Common.DR
{
    public class MacIQParamsMeasdata
    {
    }
}
