// Stand-in for the host platform's data model: DataObjDepInfo (Common.DR).
namespace Common.DR
{
    public class DataObjDepInfo
    {
    }
}
