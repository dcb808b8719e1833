namespace BriroDor.Measurements.DigitalCATVEvmMeasurement;

public enum StmEvmMeasurementEnum
{
}
