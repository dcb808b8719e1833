/*
 * Holds the label strings under which trace and screenshot meta data items are saved, each a
 * compile-time constant so that writers and readers use the same text. The class has no state or
 * methods, and the constants' values, not their names, are what end up in saved data.
 */
namespace BriroDor.Measurements
{
    /// <summary>
    /// These are the names of the meta data items that are saved with traces and screenshots
    /// for UI measurement modes using CommonTraceClass.
    /// </summary>
    public static class MetaDataNames
    {
        #region Common

        /// <summary>
        /// Each value in this region is distinct, so any constant can serve as a lookup key without
        /// colliding with another, and a new constant must keep that true.
        /// </summary>
        public const string Segment = "Segment";
        public const string SweepPoints = "Number of Points";
        public const string SweepTime = "Sweep Time";
        public const string StartFreq = "Start Frequency";
        public const string StopFreq = "Stop Frequency";
        public const string AverageCount = "Average Count";
        public const string AverageType = "Average Type";
        public const string RBW = "RBW";
        public const string RbwFilterType = "RBW Filter";
        public const string RbwFilterBW = "RBW Filter BW";
        public const string VBW = "VBW";
        public const string SweepType = "Sweep Type";
        public const string XScaleType = "X Axis Scale";
        public const string PreampState = "PreAmp State";
        public const string PreampBand = "PreAmp Band";
        public const string TriggerSource = "Trigger Source";
        public const string TriggerLevel = "Trigger Level";
        public const string TriggerSlope = "Trigger Slope";
        public const string TriggerDelay = "Trigger Delay";
        public const string PhaseNoiseOptimization = "Phase Noise Optimization";
        public const string SweptIfGain = "Swept If Gain";
        public const string FftIfGain = "FFT If Gain";
        /// <summary>
        /// The label text differs from the constant name here and for ExtFreqRef and SignalInput,
        /// so searching saved data needs the value, such as "RF Coupling", not "InputCoupling".
        /// </summary>
        public const string InputCoupling = "RF Coupling";
        public const string FftWidth = "FFT Width";
        public const string ExtFreqRef = "Ext Ref";
        public const string SignalInput = "Input";
        public const string RfCal = "RF Calibrator";
        public const string Attenuation = "Attenuation";
        public const string RefLevelOffset = "Ref Level Offset";
        public const string ExtGain = "External Gain";
        public const string TraceType = "Trace Type";
        public const string Detector = "Detector";
        public const string TraceMath = "Trace Math";
        public const string TraceMathOp1 = "Trace Math Oper1";
        public const string TraceMathOp2 = "Trace Math Oper2";
        public const string TraceMathOffset = "Trace Math Offset";
        public const string TraceName = "Trace Name";
        public const string Normalize = "Normalize";
        public const string XAxisUnit = "X Axis Units";
        public const string YAxisUnit = "Y Axis Units";
        public const string ResultType = "Result Type";
        public const string RefLevel = "Ref Level";
        /// <summary>
        /// These public constants keep an m_ prefix like fields, and the threshold and excursion
        /// labels each have a matching State label, so a value and its on/off state get two
        /// separate labels.
        /// </summary>
        public const string m_peakThresholdLabel = "Peak Threshold";
        public const string m_peakThresholdStateLabel = "Peak Threshold State";
        public const string m_peakExcursionLabel = "Peak Excursion";
        public const string m_peakExcursionStateLabel = "Peak Excursion State";
        public const string m_displayLine = "Display Line";
        public const string m_peakReadout = "Peak Readout";
        public const string m_peakSort = "Peak Sort";
        public const string ScalePerDiv = "Scale Per Div";
        public const string StartTime = "Start Time";
        public const string Trace = "Trace";
        /// <summary>
        /// DATA is all capitals, unlike the other labels, and is separate from Trace, so a lookup
        /// that compares text exactly treats them as different items.
        /// </summary>
        public const string DATA = "DATA";
        #endregion
    }
}
