namespace BriroDor.Measurements;

public class SweepType
{
}
