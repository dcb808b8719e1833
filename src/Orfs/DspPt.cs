namespace BriroDor.Measurements;

public class DspPt
{
}
