namespace BriroDor.Measurements;

public class ISDBT
{
}
