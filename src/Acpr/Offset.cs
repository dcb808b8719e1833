namespace BriroDor.Measurements.Acpr;

public class Offset
{
}
