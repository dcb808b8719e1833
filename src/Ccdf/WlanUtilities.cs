namespace BriroDor.Measurements.WLAN;

public class WlanUtilities
{
}
