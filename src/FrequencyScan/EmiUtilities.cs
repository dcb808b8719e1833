namespace BriroDor.Measurements.FrequencyScan;

public class EmiUtilities
{
}
