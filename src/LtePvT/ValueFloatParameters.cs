namespace BriroDor.Measurements.LteFdd;

public class ValueFloatParameters
{
}
