namespace BriroDor.Measurements;

public enum AmplitudeDomain
{
}
