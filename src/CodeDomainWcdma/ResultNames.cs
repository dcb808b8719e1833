namespace BriroDor.Measurements.VSA;

/// <summary>
/// VSA result names; the scalar results are imported by the W-CDMA code domain measurement,
/// which names none of them.
/// </summary>
public class ResultNames
{
    public static class Scalar
    {
    }
}
