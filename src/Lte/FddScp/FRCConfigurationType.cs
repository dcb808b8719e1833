namespace BriroDor.Measurements;

public class FRCConfigurationType
{
}
