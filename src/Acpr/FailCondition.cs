using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Condition of the measurement to Fail
    /// </summary>
    public enum FailCondition
    {
        /// <summary>
        /// The Fail condition is when Absolute and relative limit is exceeded
        /// </summary>
        [ScpiName("AND")]
        [GuiName("Abs AND Rel")]
        And,

        /// <summary>
        /// The Fail condition is when Absolute or relative limit is exceeded
        /// </summary>
        [ScpiName("OR")]
        [GuiName("Abs OR Rel")]
        Or,

        /// <summary>
        /// The Fail condition is when Absolute limit is exceeded
        /// </summary>
        [ScpiName("ABSolute")]
        [GuiName("Absolute")]
        Absolute,

        /// <summary>
        /// The Fail condition is when Relative limit is exceeded
        /// </summary>
        [ScpiName("RELative")]
        [GuiName("Relative")]
        Relative
    }
}
