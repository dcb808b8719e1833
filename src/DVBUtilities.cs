namespace BriroDor.Measurements;

public class DVBUtilities
{
}
