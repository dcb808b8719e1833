// Stand-in for the host platform's services: MeasurementRecordType (BriroDor.Application.CDMA1XEVDO).
namespace BriroDor.Application.CDMA1XEVDO
{
    public enum MeasurementRecordType
    {
    }
}
