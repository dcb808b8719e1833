using BriroDor.Types;

using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Pulse
{
    /// <summary>
    /// This enumeration is for the measurement pause operator.
    /// </summary>
    public enum MeasurementPauseOperator
    {
        /// <summary>
        /// Pause condition is a metric being greater than a threshold. 
        /// </summary>
        [ScpiName("GREater")]
        [EnumGuiName("PulseMeasurementPauseOperatorGreater")]
        Greater,

        /// <summary>
        /// Pause condition is a metric being greater than or equal to a threshold.
        /// </summary>
        [ScpiName("GEQual")]
        [EnumGuiName("PulseMeasurementPauseOperatorGreaterEqual")]
        GreaterEqual,

        /// <summary>
        /// Pause condition is a metric being less than a threshold.
        /// </summary>
        [ScpiName("LESS")]
        [EnumGuiName("PulseMeasurementPauseOperatorLess")]
        Less,

        /// <summary>
        /// Pause condition is a metric being less than or equal to a threshold.
        /// </summary>
        [ScpiName("LEQual")]
        [EnumGuiName("PulseMeasurementPauseOperatorLessEqual")]
        LessEqual,

        /// <summary>
        /// Pause condition is a metric being equal to a threshold.
        /// </summary>
        [ScpiName("EQUal")]
        [EnumGuiName("PulseMeasurementPauseOperatorEqual")]
        Equal,

        /// <summary>
        /// Pause condition is a metric not being equal to a threshold.
        /// </summary>
        [ScpiName("NEQual")]
        [EnumGuiName("PulseMeasurementPauseOperatorNotEqual")]
        NotEqual,

        /// <summary>
        /// Pause condition is an absolute value of a metric being greater than a threshold.
        /// </summary>
        [ScpiName("AGREater")]
        [EnumGuiName("PulseMeasurementPauseOperatorAbsoluteGreater")]
        AbsoluteGreater,

        /// <summary>
        /// Pause condition is an absolute value of a metric being greater than or equal to a threshold.
        /// </summary>
        [ScpiName("AGEQual")]
        [EnumGuiName("PulseMeasurementPauseOperatorAbsoluteGreaterEqual")]
        AbsoluteGreaterEqual,

        /// <summary>
        /// Pause condition is an absolute value of a metric being less than a threshold.
        /// </summary>
        [ScpiName("ALESs")]
        [EnumGuiName("PulseMeasurementPauseOperatorAbsoluteLess")]
        AbsoluteLess,

        /// <summary>
        /// Pause condition is an absolute value of a metric being less than or equal to a threshold.
        /// </summary>
        [ScpiName("ALEQual")]
        [EnumGuiName("PulseMeasurementPauseOperatorAbsoluteLessEqual")]
        AbsoluteLessEqual,

        /// <summary>
        /// Pause condition is an absolute value of a metric being equal to a threshold.
        /// </summary>
        [ScpiName("AEQual")]
        [EnumGuiName("PulseMeasurementPauseOperatorAbsoluteEqual")]
        AbsoluteEqual,

        /// <summary>
        /// Pause condition is an absolute value of a metric not being equal to a threshold.
        /// </summary>
        [ScpiName("ANEQual")]
        [EnumGuiName("PulseMeasurementPauseOperatorAbsoluteNotEqual")]
        AbsoluteNotEqual,

        /// <summary>
        /// Pause condition is a metric being not valid.
        /// </summary>
        [ScpiName("INValid")]
        [EnumGuiName("PulseMeasurementPauseOperatorIsNotValid")]
        IsNotValid,

        /// <summary>
        /// Pause condition is a metric being valid.
        /// </summary>
        [ScpiName("VALid")]
        [EnumGuiName("PulseMeasurementPauseOperatorIsValid")]
        IsValid,

        /// <summary>
        /// Pause condition is a metric being between or equal to two thresholds.
        /// </summary>
        [ScpiName("BETWeen")]
        [EnumGuiName("PulseMeasurementPauseOperatorBetween")]
        Between,

        /// <summary>
        /// Pause condition is a metric being outside of two thresholds.
        /// </summary>
        [ScpiName("NBETween")]
        [EnumGuiName("PulseMeasurementPauseOperatorNotBetween")]
        NotBetween,

        /// <summary>
        /// Pause condition is an absolute value of a metric being between or equal to two thresholds.
        /// </summary>
        [ScpiName("ABETween")]
        [EnumGuiName("PulseMeasurementPauseOperatorAbsoluteBetween")]
        AbsoluteBetween,

        /// <summary>
        /// Pause condition is an absolute value of a metric being outside of two thresholds.
        /// </summary>
        [ScpiName("NABetween")]
        [EnumGuiName("PulseMeasurementPauseOperatorAbsoluteNotBetween")]
        AbsoluteNotBetween,
    }
}
