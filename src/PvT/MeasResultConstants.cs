namespace BriroDor.Measurements;

public class MeasResultConstants
{
}
