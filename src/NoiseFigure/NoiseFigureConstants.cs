namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Constants that the noise figure serializers import: the measurement's key strings (which
    /// stand in the NameStrings class of this folder) and the localization keys.
    /// </summary>
    public class NoiseFigureConstants
    {
        public class NameStrings : global::BriroDor.Measurements.NoiseFigure.NameStrings
        {
        }

        public static class LocalizationKey
        {
        }
    }
}
