namespace BriroDor.Measurements.NoiseFigure;

public class NoiseFigureStrings
{
}
