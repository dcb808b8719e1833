namespace BriroDor.Measurements.VSA;

public class DataBlkDemodBitsDisplay
{
}
