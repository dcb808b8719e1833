namespace BriroDor.Measurements.RLRhoCdma1xev;

/// <summary>
/// Constants of the reverse-link rho measurement. Its results generator imports the operation
/// mode under an alias that no code of it uses.
/// </summary>
public class RLRhoCdma1xevConstants
{
    public enum OperationMode
    {
    }
}
