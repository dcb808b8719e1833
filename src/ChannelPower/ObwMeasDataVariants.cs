namespace BriroDor.Measurements;

public class ObwMeasDataVariants
{
}
