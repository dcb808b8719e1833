// Stand-in for the host platform's services: MeasurementRecordType (BriroDor.Application.CDMA1XEVDO), the kinds of measurement records a serializer handles.
namespace BriroDor.Application.CDMA1XEVDO
{
    public enum MeasurementRecordType
    {
        MeasurementResults,
        ReadBuffer,
    }
}
