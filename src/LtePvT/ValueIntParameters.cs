namespace BriroDor.Measurements.LteFdd;

public class ValueIntParameters
{
}
