namespace BriroDor.Measurements;

/// <summary>
/// Measurement figure types that the ORFS measurement imports under aliases that no code of it
/// uses.
/// </summary>
public class MeasFig
{
    public class MsrPt
    {
    }

    public static class MeasFigUtil
    {
    }
}
