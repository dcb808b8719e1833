namespace BriroDor.Measurements;

public class LISNTypeDepInfo
{
}
