namespace BriroDor.Measurements.FrequencyScan;

public class CommonSAUtilities
{
}
