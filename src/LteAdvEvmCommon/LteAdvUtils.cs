namespace BriroDor.Measurements.LteAdv;

public class LteAdvUtils
{
}
