namespace BriroDor.Measurements;

public class SetupOnlyDepInfo
{
}
