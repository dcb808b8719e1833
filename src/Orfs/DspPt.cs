namespace BriroDor.Measurements;

/// <summary>
/// A display point, imported by the ORFS measurement under an alias that no code of it uses.
/// </summary>
public class DspPt
{
}
