namespace BriroDor.Measurements.Misc;

public class AttenParamFactory
{
}
