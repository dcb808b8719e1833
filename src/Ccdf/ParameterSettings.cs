namespace BriroDor.Measurements.Common;

public class ParameterSettings
{
}
