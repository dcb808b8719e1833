namespace BriroDor.Measurements;

public class sanxDataVariants
{
}
