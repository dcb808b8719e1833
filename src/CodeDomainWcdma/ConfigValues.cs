namespace BriroDor.Measurements.VSA;

public class ConfigValues
{
}
