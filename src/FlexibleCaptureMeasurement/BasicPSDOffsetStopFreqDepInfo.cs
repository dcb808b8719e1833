/*
 * Sets the Offset Stop Frequency and keeps it above the Offset Start Frequency, mirroring the
 * start-side logic. A change of offset selection or of the stop list loads the stop from the stop
 * list. A change of the start value or the start list raises the stop to 100 over the start when
 * the start is not below it. Other instigators leave the stop as it is.
 */
using System;

using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class BasicPSDOffsetStopFreqDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_offsetSelection;
        private IFrequencyParameter m_offsetStartFreq;
        private IFrequencyParameter m_offsetStopFreq;
        private IListParameter m_offsetStartFreqList;
        private IListParameter m_offsetStopFreqList;

        private double[] offsetStartFreqArray;
        private double[] offsetStopFreqArray;
        
        /// <summary>
        /// Each of these four types goes to the base constructor and has its own branch in Adjust.
        /// </summary>
        private static Type[] sups = new Type[] { typeof(BasicPSDOffsetSelectionDepInfo),typeof(BasicPSDOffsetStopFreqListDepInfo),
            typeof(BasicPSDOffsetStartFreqDepInfo),typeof(BasicPSDOffsetStartFreqListDepInfo)};

        public BasicPSDOffsetStopFreqDepInfo(IDataDictionary data) 
            : base(data.SafeGet<IFrequencyParameter>("Basic PSD Offset Stop Frequency"), data, sups)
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
            if (_dependencyResolver.Instigator is BasicPSDOffsetSelectionDepInfo || _dependencyResolver.Instigator is BasicPSDOffsetStopFreqListDepInfo)
            {
                int offsetSelection = (int)m_offsetSelection.Value;
                offsetStopFreqArray = (double[])m_offsetStopFreqList.Value.ToArray();
                m_offsetStopFreq.Value = offsetStopFreqArray[offsetSelection];
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetStartFreqDepInfo)
            {
                // Example: with stop 2000 and start edited to 2000, 2000 >= 2000, so the stop
                // becomes 2100; equal values are pushed apart too.
                if (m_offsetStartFreq.Value >= m_offsetStopFreq.Value)
                {
                    m_offsetStopFreq.Value = m_offsetStartFreq.Value + 100;
                }
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetStartFreqListDepInfo)
            {
                // Tests the start list entry for the selected offset instead of the Start
                // Frequency parameter. For example, an entry of 5000 against a stop of 4000 sets
                // the stop to 5100.
                int offsetSelection = (int)m_offsetSelection.Value;
                offsetStartFreqArray = (double[])m_offsetStartFreqList.Value.ToArray();
                if (offsetStartFreqArray[offsetSelection] >= m_offsetStopFreq.Value)
                {
                    m_offsetStopFreq.Value = offsetStartFreqArray[offsetSelection] + 100;
                }
            }

        }


    }
}
