// Stand-in for the host platform's services: PowerSearchModeType (Keysight.SA.Measurements.MeasurementOperation).
namespace Keysight.SA.Measurements.MeasurementOperation
{
    public enum PowerSearchModeType
    {
        modePEAK,
    }
}
