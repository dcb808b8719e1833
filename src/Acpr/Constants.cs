namespace BriroDor.Measurements.Msr;

public class Constants
{
}
