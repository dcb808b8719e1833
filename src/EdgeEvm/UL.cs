namespace BriroDor.Measurements;

public class UL
{
}
