/*
 * Defines the EMI selection enums, whose members carry a SCPI keyword and, for some, a GUI label
 * in attributes. The correction, limit line and trace enums start at 1, so each numbered member's
 * value matches the digit in its SCPI name. Their default value 0 is no named member.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// EMI amplitude correction
    /// </summary>
    public enum enumEmiAmptdCorr
    {
        [ScpiName("CORR1")]
        [GuiName("1")]
        Corr1 = 1,
        [ScpiName("CORR2")]
        [GuiName("2")]
        Corr2,
        [ScpiName("CORR3")]
        [GuiName("3")]
        Corr3,
        [ScpiName("CORR4")]
        [GuiName("4")]
        Corr4,
        [ScpiName("CORR5")]
        [GuiName("5")]
        Corr5,
        [ScpiName("CORR6")]
        [GuiName("6")]
        Corr6,
        [ScpiName("CORR7")]
        [GuiName("7")]
        Corr7,
        [ScpiName("CORR8")]
        [GuiName("8")]
        Corr8
    }

    /// <summary>
    /// EMI data file type
    /// </summary>
    public enum enumEmiDataFileType
    {
        /// <summary>
        /// This enum has no attributes and counts from 0, unlike the enums around it:
        /// AmptdCorrection is 0 and MeasResult is 5.
        /// </summary>
        AmptdCorrection = 0,
        Trace,
        LimitLine,
        SignalList,
        ScanTable,
        MeasResult
    }

    /// <summary>
    /// EMI limit line
    /// </summary>
    public enum enumEmiLimitLines
    {
        [ScpiName("LLINE1")]
        Limit1 = 1,
        [ScpiName("LLINE2")]
        Limit2,
        [ScpiName("LLINE3")]
        Limit3,
        [ScpiName("LLINE4")]
        Limit4,
        [ScpiName("LLINE5")]
        Limit5,
        [ScpiName("LLINE6")]
        Limit6
    }

    /// <summary>
    /// EMI trace selection including all traces
    /// </summary>
    public enum enumEmiTraceWAll
    {
        [ScpiName("TRACE1")]
        [GuiName("1")]
        Trace1 = 1,
        [ScpiName("TRACE2")]
        [GuiName("2")]
        Trace2,
        [ScpiName("TRACE3")]
        [GuiName("3")]
        Trace3,
        [ScpiName("ALL")]
        [GuiName("All")]
        All,
        /// <summary>
        /// None carries neither attribute and takes the value 5. In enumEmiTraceWOAll, None is 4,
        /// which is All here, so a numeric cast between the two enums changes the selection.
        /// </summary>
        None
    }

    /// <summary>
    /// EMI trace selection without all traces
    /// </summary>
    public enum enumEmiTraceWOAll
    {
        [ScpiName("TRACE1")]
        [GuiName("1")]
        Trace1 = 1,
        [ScpiName("TRACE2")]
        [GuiName("2")]
        Trace2,
        [ScpiName("TRACE3")]
        [GuiName("3")]
        Trace3,
        None
    }
}
