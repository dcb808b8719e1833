namespace BriroDor.Measurements.VSA;

public class DataSet
{
}
