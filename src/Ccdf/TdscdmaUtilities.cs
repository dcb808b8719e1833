namespace BriroDor.Measurements.TDSCDMA;

public class TdscdmaUtilities
{
}
