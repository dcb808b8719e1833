namespace BriroDor.Measurements;

public class LISNUserPortLineDepInfo
{
}
