namespace BriroDor.Measurements.FrequencyScan;

public class ApplicationConstants
{
}
