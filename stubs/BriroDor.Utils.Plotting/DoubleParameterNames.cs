// Stand-in for the host platform's services: DoubleParameterNames (BriroDor.Utils.Plotting).
namespace BriroDor.Utils.Plotting
{
    public class DoubleParameterNames
    {
        public const string AutoGroupDistanceThresholdMultiplier = "AutoGroupDistanceThresholdMultiplier";
        public const string AutoGroupFrequencyMeanNormalization = "AutoGroupFrequencyMeanNormalization";
        public const string AutoGroupModulaionDistance = "AutoGroupModulaionDistance";
        public const string AutoGroupTopLevelNormalization = "AutoGroupTopLevelNormalization";
        public const string AutoGroupWidthNormalization = "AutoGroupWidthNormalization";
    }
}
