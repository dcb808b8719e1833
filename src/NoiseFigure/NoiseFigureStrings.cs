namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// The serializers' name for the measurement's key strings: the keys stand in NameStrings.
    /// </summary>
    public class NoiseFigureStrings : NameStrings
    {
    }
}
