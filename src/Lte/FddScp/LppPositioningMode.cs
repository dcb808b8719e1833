namespace BriroDor.Measurements;

public class LppPositioningMode
{
}
