namespace BriroDor.Measurements.WCDMA;

public class WcdmaUtilities
{
}
