namespace BriroDor.Measurements;

public class TrnpwrMeasDataVariants
{
}
