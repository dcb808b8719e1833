namespace BriroDor.Measurements;

public class EMI
{
}
