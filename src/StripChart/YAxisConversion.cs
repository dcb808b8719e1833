namespace BriroDor.Measurements.Common;

public class YAxisConversion
{
}
