namespace BriroDor.Measurements;

public class LISNPEDepInfo
{
}
