namespace BriroDor.Measurements.FlexibleCaptureMeasurement;

public class StateFactoryTdscdmaModeSetup
{
}
