namespace BriroDor.Measurements.LteFdd;

public class ValueStringParameters
{
}
