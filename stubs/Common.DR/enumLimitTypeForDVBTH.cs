// Stand-in for the host platform's data model: enumLimitTypeForDVBTH (Common.DR).
namespace Common.DR
{
    public class enumLimitTypeForDVBTH
    {
    }
}
