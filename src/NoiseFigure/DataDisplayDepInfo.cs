/*
 * Limits the data display choice according to whether a valid reference trace exists, as reported
 * by RefTraceValidDepInfo, its only superior. With no valid reference, the display falls back to
 * Trace and the Memory and TraceMemory choices are disabled. Once the reference becomes valid,
 * those two choices are enabled again, but the display stays on whatever is currently selected.
 */
using System;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Support EXT, Agilent/External feature
    /// </summary>
    public class DataDisplayDepInfo : global::Common.DR.DataObjDepInfo
    {
        private Keysight.SA.Data.IEnumParameter m_DataDisplay;
        private Keysight.SA.Data.IBooleanParameter m_RefTraceValid;
        static private Type[] m_Superiors = new Type[] { typeof(RefTraceValidDepInfo) };

        public DataDisplayDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.DataDisplay), data, m_Superiors)
        {
            m_DataDisplay = data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.DataDisplay);
            m_RefTraceValid = data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.RefTraceValid);
        }
        
        public override void Adjust()
        {
            if (!m_RefTraceValid.Value)
            {
                // The write happens only when the value differs, so a display that is already on
                // Trace is left untouched.
                if ((NoiseFigureEnums.DataDisplay)m_DataDisplay.Value != NoiseFigureEnums.DataDisplay.Trace)
                {
                    m_DataDisplay.Value = NoiseFigureEnums.DataDisplay.Trace;
                }
            }
            // This runs on every Adjust, whichever branch was taken above, so the enabled state of
            // both members follows the flag in both directions.
            m_DataDisplay.Members[NoiseFigureEnums.DataDisplay.Memory].Enabled = m_RefTraceValid.Value;
            m_DataDisplay.Members[NoiseFigureEnums.DataDisplay.TraceMemory].Enabled = m_RefTraceValid.Value;
        }
    }
}
