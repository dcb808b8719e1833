namespace BriroDor.Measurements.FrequencyScan;

public class AxisConversionUtilities
{
}
