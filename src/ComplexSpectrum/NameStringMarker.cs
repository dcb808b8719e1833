/*
 * Declares only string constants, one per marker setting. Each value is "SPEC_" followed by the
 * member name, as in the parameter keys built in StateFactoryIF. Because the members are const,
 * their values are compiled into every caller. Changing a string therefore takes effect only after
 * each referencing assembly is rebuilt.
 */
namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// The attribute carries an empty designer category. Nothing in the class reads it, and it does
    /// not change the constant values.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringMarker
    {
        /// <summary>
        /// Unlike most members, the value reverses the name's word order ("SelectedMarker"), so
        /// match the string itself rather than rebuilding it from the member name.
        /// </summary>
        public const string MarkerSelected = "SPEC_SelectedMarker";
        public const string MarkerState = "SPEC_MarkerState";
        public const string MarkerMode = "SPEC_MarkerMode";
        public const string MarkerTrace = "SPEC_MarkerTrace";
        public const string RelativeTo = "SPEC_RelativeTo";
        /// <summary>
        /// The value ends in "Marker" while the member name does not, and it is distinct from
        /// RelativeTo on the line above.
        /// </summary>
        public const string IsRelativeTo = "SPEC_IsRelativeToMarker";
        public const string MarkerXValue = "SPEC_MarkerXValue";
        public const string MarkerXValueDisplay = "SPEC_MarkerXValueDisplay";
        public const string MarkerXPosition = "SPEC_MarkerXPosition";
        public const string MarkerXValueAbs = "SPEC_MarkerXValueAbs";
        public const string MarkerXPositionAbs = "SPEC_MarkerXPositionAbs";
        public const string MarkerXPositionDiff = "SPEC_MarkerXPositionDiff";
        public const string MarkerYValue = "SPEC_MarkerYValue";
        public const string MarkerIValue = "SPEC_MarkerIValue";
        public const string MarkerQValue = "SPEC_MarkerQValue";
        public const string MarkerYDisplayValue = "SPEC_MarkerYDisplayValue";
        public const string MarkerToCenterFreq = "SPEC_MarkerToCenterFreq";
        public const string MarkerToRefLev = "SPEC_MarkerToRefLev";
        public const string MarkerCoupleState = "SPEC_MarkerCoupleState";
        public const string MarkerFunctionType = "SPEC_MarkerFunctionType";
        public const string MarkerFunctionBandWidth = "SPEC_MarkerFunctionBandWidth";
        public const string MarkerFunctionBandWidthDisplay = "SPEC_MarkerFunctionBandWidthDisplay";
        public const string MarkerFunctionBandLeft = "SPEC_MarkerFunctionBandLeft";
        public const string MarkerFunctionBandLeftDisplay = "SPEC_MarkerFunctionBandLeftDisplay";
        public const string MarkerFunctionBandRight = "SPEC_MarkerFunctionBandRight";
        public const string MarkerFunctionBandRightDisplay = "SPEC_MarkerFunctionBandRightDisplay";
        public const string MarkerFunctionResult = "SPEC_MarkerFunctionResult";
        public const string MarkerPhase = "SPEC_MarkerPhase";
        public const string MarkerMax = "SPEC_MarkerMax";
        public const string MarkerMin = "SPEC_MarkerMin";
        public const string MarkerAllOff = "SPEC_MarkerAllOff";
        public const string MarkerConfigResolved = "SPEC_MarkerConfigResolved";
    }
}
