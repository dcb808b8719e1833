namespace BriroDor.Measurements.NoiseFigure;

public class NoiseFigureConstants
{
}
