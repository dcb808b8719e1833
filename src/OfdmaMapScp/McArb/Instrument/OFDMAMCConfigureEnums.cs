/*
 * Declares option sets for configuring a target signal generator: instrument model, markers, I/Q
 * modulator and output filters, attenuation, clock and baseband references, trigger source and
 * modes, polarity and ALC bandwidth, plus parameter optimization and power search modes. Each
 * member's integer is its position from 0. Markers come in two sets, SG_Markers (NONE to MARKER4)
 * and SG_MarkerSelection (Off to Marker4), both 0 to 4.
 */
namespace BriroDor.Measurements.OfdmaMapScp.McArb.Instrument
{
    #region Target SA type
    public enum TargetInstType { N5182A, E4438C, E4438C_UNB };
    #endregion

    #region SignalGenerator Enum
    public enum SG_Markers { NONE, MARKER1, MARKER2, MARKER3, MARKER4 };
    public enum SG_MarkerSelection { Off, Marker1, Marker2, Marker3, Marker4 };
    public enum SG_ModFilterType { FortyMHz, Through };
    public enum SG_IqModAttType { AUTO, MANUAL };
    /// <summary>
    /// THROUGH is 3 here but 2 in SG_IqOutFilter, which has no F2MHz, so the two are not
    /// value-compatible.
    /// </summary>
    public enum SG_IqModFilter { AUTO, F2MHz, F40MHz, THROUGH };
    public enum SG_IqOutFilter { AUTO, F40MHz, THROUGH };
    public enum SG_IqTimeSkewPath { RF, BB };
    public enum SG_VcoClock { INTERNAL, EXTERNAL };
    public enum SG_BBRef { INTERNAL, EXTERNAL };
    public enum SG_IqTnputType { Internal, External };
    public enum SG_TrigSource { KEY, EXT, BUS };
    public enum SG_TrigType { Continuous, Single, Gate, SAdvance };
    public enum SG_TrigContMode { FREE, TRIG, RESET };
    public enum SG_TrigSAdvanceMode { Continuous, Single };
    public enum SG_RetriggerMode { Off, On, Immediate };
    public enum SG_TrigGateActive { Low, High };
    public enum SG_Polarity { POSITIVE, NEGATIVE };
    public enum SG_AlcBWType { Auto, OneHundredHz, OneKHz, TenKHz, OneHundredKHz };
    public enum SG_TrigExtSource { EPTrigger1, EPTrigger2 };
    #endregion

    #region Parameter Optimization Enum
    public enum ParamOptimizeMode { AUTO, OFF };
    public enum RetrieveInstrumentMode { AUTO, Manual };
    public enum IQ_CorrOptPath { RFO, EXT };
    public enum SG_PSearchRefType { Fixed, Modulation };
    public enum SG_RFDuringPSearchType { Normal, Minimum };
    #endregion
}
