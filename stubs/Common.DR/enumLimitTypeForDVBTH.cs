// Stand-in for the host platform's data model: enumLimitTypeForDVBTH (Common.DR).
namespace Common.DR
{
    public enum enumLimitTypeForDVBTH
    {
        Critical,
        Manual,
        NonCritical,
        enum_DVBT_H_BANDWIDTH,
    }
}
