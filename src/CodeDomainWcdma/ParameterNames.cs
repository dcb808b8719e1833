namespace BriroDor.Measurements.VSA;

public class ParameterNames
{
}
