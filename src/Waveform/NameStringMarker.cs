/*
 * String constants naming the waveform measurement's marker state entries, all with the WAV_
 * prefix. Because they are const, the compiler copies each string into every assembly that uses
 * it, so changing a value means rebuilding those callers too. Each constant is an independent key:
 * no value is built from another.
 */
namespace BriroDor.Measurements.Waveform
{
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class NameStringMarker
    {
        // Marker State Keys (no NDD entry)
        public const string MarkerSelected = "WAV_SelectedMarker";
        public const string MarkerState = "WAV_MarkerState";
        public const string MarkerMode = "WAV_MarkerMode";
        public const string MarkerTrace = "WAV_MarkerTrace";
        public const string RelativeTo = "WAV_RelativeTo";
        public const string IsRelativeTo = "WAV_IsRelativeToMarker";
        /// <summary>
        /// Plain, Abs and Diff X variants are separate keys, so each names its own entry rather
        /// than a view of one stored value.
        /// </summary>
        public const string MarkerXValue = "WAV_MarkerXValue";
        public const string MarkerXPosition = "WAV_MarkerXPosition";
        public const string MarkerXValueAbs = "WAV_MarkerXValueAbs";
        public const string MarkerXPositionAbs = "WAV_MarkerXPositionAbs";
        public const string MarkerXPositionDiff = "WAV_MarkerXPositionDiff";
        public const string MarkerYValue = "WAV_MarkerYValue";
        public const string MarkerIValue = "WAV_MarkerIValue";
        public const string MarkerQValue = "WAV_MarkerQValue";
        public const string MarkerYDisplayValue = "WAV_MarkerYDisplayValue";
        public const string MarkerToCenterFreq = "WAV_MarkerToCenterFreq";
        public const string MarkerToRefLev = "WAV_MarkerToRefLev";
        public const string MarkerCoupleState = "WAV_MarkerCoupleState";
        public const string MarkerFunctionType = "WAV_MarkerFunctionType";
        public const string MarkerFunctionBandWidth = "WAV_MarkerFunctionBandWidth";
        public const string MarkerFunctionBandLeft = "WAV_MarkerFunctionBandLeft";
        public const string MarkerFunctionBandRight = "WAV_MarkerFunctionBandRight";
        public const string MarkerFunctionResult = "WAV_MarkerFunctionResult";
        /// <summary>
        /// Max, Min and AllOff are keys like the rest; nothing in this class ties them to any
        /// action.
        /// </summary>
        public const string MarkerMax = "WAV_MarkerMax";
        public const string MarkerMin = "WAV_MarkerMin";
        public const string MarkerAllOff = "WAV_MarkerAllOff";
        public const string MarkerConfigResolved = "WAV_MarkerConfigResolved";
    }
}
