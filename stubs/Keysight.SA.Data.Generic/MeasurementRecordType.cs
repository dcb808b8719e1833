// Stand-in for the host platform's data model: MeasurementRecordType (Keysight.SA.Data.Generic).
namespace Keysight.SA.Data.Generic
{
    public enum MeasurementRecordType
    {
    }
}
