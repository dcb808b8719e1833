namespace BriroDor.Measurements.EVMDigitalVideoMeasurement;

public class DigVidModAnalysis
{
}
