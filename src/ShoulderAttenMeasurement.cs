namespace BriroDor.Measurements;

public class ShoulderAttenMeasurement
{
}
