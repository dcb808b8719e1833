namespace BriroDor.Measurements.VSA;

public class ParameterUtilImpl
{
}
