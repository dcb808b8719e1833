namespace BriroDor.Measurements;

/// <summary>
/// The LPP positioning mode of an LTE positioning reference signal, as IPrsContent holds it; no
/// value of it is named.
/// </summary>
public class LppPositioningMode
{
}
