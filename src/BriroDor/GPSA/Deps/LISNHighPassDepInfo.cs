namespace BriroDor.Measurements;

public class LISNHighPassDepInfo
{
}
