namespace BriroDor.Measurements;

public class DVBBase
{
}
