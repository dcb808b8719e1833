namespace BriroDor.Measurements;

public class WcdmaExceptions
{
}
