namespace BriroDor.Measurements;

public class BandLimitExtensionDepInfo
{
}
