using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Y-axis PM phase unit
    /// </summary>
    public enum enumYAxisUnitPM
    {
        /// <summary>
        /// Radian
        /// </summary>
        [ScpiName("RADian")]
        [EnumGuiName("MarkerRmsNoiseUnitType_Radian")]
        Radian,

        /// <summary>
        /// Degree
        /// </summary>
        [ScpiName("DEGree")]
        [ScpiNameAlias("DEGRee")]
        [EnumGuiName("MarkerRmsNoiseUnitType_Degree")]
        Degree
    }
}
