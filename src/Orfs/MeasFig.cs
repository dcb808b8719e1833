namespace BriroDor.Measurements;

public class MeasFig
{
}
