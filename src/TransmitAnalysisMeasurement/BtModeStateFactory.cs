namespace BriroDor.Measurements.TransmitAnalysisMeasurement;

public class BtModeStateFactory
{
}
