namespace BriroDor.Measurements;

public class Results
{
}
