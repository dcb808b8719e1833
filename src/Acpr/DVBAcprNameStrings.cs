/*
 * Holds the six fixed key strings for the first and second adjacent-channel absolute power,
 * relative power and pass/fail parameters; DVBAcprParamStateFactory assigns them as parameter keys
 * in ConfigureComponent.
 */
using System.ComponentModel;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Acpr
{
    [DesignerCategory("")]
    public class DVBAcprNameStrings
    {
        public const string FirstAdjacentABSPwr = "First Adjacent Absolute Power";
        public const string SecondAdjacentABSPwr = "Second Adjacent Absolute Power";
        public const string FirstAdjacentRelPwr = "First Adjacent Relative Power";
        public const string SecondAdjacentRelPwr = "Second Adjacent Relative Power";
        public const string FirstAdjPassFailLimit = "First Adjacent Pass/Fail Limit";
        public const string SecondAdjPassFailLimit = "Second Adjacent Pass/Fail Limit";
    }
}
