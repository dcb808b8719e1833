namespace BriroDor.Measurements.LteFdd;

public class BoolParameters
{
}
