namespace BriroDor.Measurements;

public class MeasurementLib
{
}
