/*
 * Sets the Offset Start Frequency and keeps it below the Offset Stop Frequency. A change of offset
 * selection or of the start list loads the start from the start list. A change of the stop value
 * or the stop list lowers the start to 100 under the stop when the stop is not above it. Other
 * instigators change nothing, and a start already below the stop is left alone.
 */
using System;

using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class BasicPSDOffsetStartFreqDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_offsetSelection;
        private IFrequencyParameter m_offsetStartFreq;
        private IFrequencyParameter m_offsetStopFreq;
        private IListParameter m_offsetStartFreqList;
        private IListParameter m_offsetStopFreqList;

        private double[] offsetStartFreqArray;
        private double[] offsetStopFreqArray;

        /// <summary>
        /// Handed to the base constructor; Adjust has a branch for each of these four types.
        /// </summary>
        private static Type[] sups = new Type[] { typeof(BasicPSDOffsetSelectionDepInfo),typeof(BasicPSDOffsetStartFreqListDepInfo),
            typeof(BasicPSDOffsetStopFreqDepInfo),typeof(BasicPSDOffsetStopFreqListDepInfo)};

        public BasicPSDOffsetStartFreqDepInfo(IDataDictionary data) 
            : base(data.SafeGet<IFrequencyParameter>("Basic PSD Offset Start Frequency"), data, sups)
        {
            m_offsetSelection = _data.SafeGet<IEnumParameter>("Basic PSD Offset Selection");
            m_offsetStartFreq = _data.SafeGet<IFrequencyParameter>("Basic PSD Offset Start Frequency");
            m_offsetStopFreq = _data.SafeGet<IFrequencyParameter>("Basic PSD Offset Stop Frequency");
            m_offsetStartFreqList = _data.SafeGet<IListParameter>("Basic PSD Offset Start Frequency List");
            m_offsetStopFreqList = _data.SafeGet<IListParameter>("Basic PSD Offset Stop Frequency List");
        }

        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator is BasicPSDOffsetSelectionDepInfo || _dependencyResolver.Instigator is BasicPSDOffsetStartFreqListDepInfo)
            {
                int offsetSelection = (int)m_offsetSelection.Value;
                offsetStartFreqArray = (double[])m_offsetStartFreqList.Value.ToArray();
                m_offsetStartFreq.Value = offsetStartFreqArray[offsetSelection];
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetStopFreqDepInfo)
            {
                // Example: with start 1000 and stop edited to 900, 900 <= 1000, so the start
                // becomes 800 and start < stop holds again. Equal values also trigger this.
                if (m_offsetStopFreq.Value <= m_offsetStartFreq.Value)
                {
                    m_offsetStartFreq.Value = m_offsetStopFreq.Value - 100;
                }
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetStopFreqListDepInfo)
            {
                // Compares against the stop list entry for the selected offset rather than the
                // Stop Frequency parameter. The index must lie inside the list, so selection 2
                // needs at least three entries.
                int offsetSelection = (int)m_offsetSelection.Value;
                offsetStopFreqArray = (double[])m_offsetStopFreqList.Value.ToArray();
                if (offsetStopFreqArray[offsetSelection] <= m_offsetStartFreq.Value)
                {
                    m_offsetStartFreq.Value = offsetStopFreqArray[offsetSelection] - 100;
                }
            }

        }


    }
}
