namespace BriroDor.Measurements.VSA;

public class ResultNames
{
}
