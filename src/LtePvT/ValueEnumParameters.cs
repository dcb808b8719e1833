namespace BriroDor.Measurements.LteFdd;

public class ValueEnumParameters
{
}
