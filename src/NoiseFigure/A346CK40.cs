namespace BriroDor.Measurements;

public class A346CK40
{
}
