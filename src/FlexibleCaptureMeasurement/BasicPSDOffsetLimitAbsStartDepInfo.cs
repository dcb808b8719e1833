/*
 * Mirrors one entry of the Basic PSD Offset Limit Abs Start List into the single Abs Start
 * amplitude parameter. The current Offset Selection index picks the entry. The base constructor
 * gets the target parameter, the dictionary and the sups types, and Adjust repeats the copy on
 * every call.
 */
using System;

using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class BasicPSDOffsetLimitAbsStartDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_offsetSelection;
        private IAmplitudeParameter m_offsetLimitAbsStart;
        private IListParameter m_offsetLimitAbsStartList;

        private double[] offsetLimitAbsStartArray;

        private static Type[] sups = new Type[] { typeof(BasicPSDOffsetSelectionDepInfo),typeof(BasicPSDOffsetLimitAbsStartListDepInfo)};

        public BasicPSDOffsetLimitAbsStartDepInfo(IDataDictionary data) 
            : base(data.SafeGet<IAmplitudeParameter>("Basic PSD Offset Limit Abs Start"), data, sups)
        {
            m_offsetSelection = _data.SafeGet<IEnumParameter>("Basic PSD Offset Selection");
            m_offsetLimitAbsStart = _data.SafeGet<IAmplitudeParameter>("Basic PSD Offset Limit Abs Start");
            m_offsetLimitAbsStartList = _data.SafeGet<IListParameter>("Basic PSD Offset Limit Abs Start List");
        }

        public override void Adjust()
        {
            base.Adjust();
            // The enum value is used directly as a zero-based list index, so selection 2 reads the
            // third entry.
            int offsetSelection = (int)m_offsetSelection.Value;
            // The list is read again on each call, so the copy follows its current contents; the
            // cast throws unless the list holds doubles.
            offsetLimitAbsStartArray = (double[])m_offsetLimitAbsStartList.Value.ToArray();
            m_offsetLimitAbsStart.Value = offsetLimitAbsStartArray[offsetSelection];           

        }
    }
}
