namespace BriroDor.Measurements;

/// <summary>
/// The measurement library whose science classes the APD signal list imports under an alias
/// that no code of it uses.
/// </summary>
public class MeasurementLib
{
    public class Science
    {
    }
}
