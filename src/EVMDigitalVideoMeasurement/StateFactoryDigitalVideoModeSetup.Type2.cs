namespace BriroDor.Measurements.EVMDigitalVideoMeasurement;

public class StateFactoryDigitalVideoModeSetup
{
}
